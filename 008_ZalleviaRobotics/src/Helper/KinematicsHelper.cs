using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using _3S.ElreVia.AxisGroupEditor;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Language;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.Helper
{
    internal static class KinematicsHelper
    {
        public static readonly IControlCreation CONTROL_CREATION;
        private static IEnumerable<IKinematicFB> _allToolKinematicFBs;

        static KinematicsHelper()
        {
            try
            {
                CONTROL_CREATION = _3S.ElreVia.Core.Components.ComponentManager.Singleton?.TryCreateInstance<IControlCreation>(Common.CONTROL_CREATION_GUID);
            }
            catch (Exception ex)
            {
                APEnvironment.Engine?.MessageService?.Warning(
                    Resources.Resources.Error_CouldNotCreate_Message
                    + " KinematicsHelper IControlCreation "
                    + ex.InnerException
                );
            }
        }

        private static IKinematicsConfig CreateKinematics(IAxisGroupObject axisGroupObjectToRead, IKinematicFB kinematicFB, IToolSettings toolSettings)
        {
            if (kinematicFB == null) return null;

            int projectHandle = axisGroupObjectToRead.MetaObject.ProjectHandle;
            Guid parentObjectGuid = axisGroupObjectToRead.MetaObject.ParentObjectGuid;

            IKinematicsConfig result = axisGroupObjectToRead.CreateKinematicsConfig(
                kinematicFB.GetQualifiedName(projectHandle, parentObjectGuid)
            );

            // Add the parameter values
            uint i = 0;
            string initialValue;
            string variableName;
            foreach (IKinematicFBInput input in kinematicFB.Inputs)
            {
                initialValue = input.InitialValue;
                variableName = input.Variable.OrgName;

                // set correct values for offset
                if (variableName == Common.TOOL_OFFSET_D_TOOL_Z
                    || variableName == Common.TOOL_OFFSET_D_TOOL_LENGTH
                    || variableName == Common.TOOL_OFFSET_D_TOOL_OFFSET_Z
                   )
                {
                    initialValue = toolSettings?.OffsetZ.ToString(CultureInfo.InvariantCulture);
                }

                IParameterValue value = result.CreateParameterValue(input.Variable.OrgName, i, initialValue);
                result.ParameterValues.Add(value);
                i++;
            }

            // Add empty axis mapping to KinematicsConfig
            AddAxisMappingToKinematicsConfig(axisGroupObjectToRead, kinematicFB, result);
            return result;
        }

        /// <summary>
        /// Adds empty axis mapping to <see cref="IKinematicsConfig"/>
        /// </summary>
        /// <param name="axisGroupObjectToRead"></param>
        /// <param name="kinematicFB"></param>
        /// <param name="kinematicsConfig">can be <see cref="IAxisGroupObject"/>.<see cref="IAxisGroupObject.Kinematics"/> </param>
        private static void AddAxisMappingToKinematicsConfig(IAxisGroupObject axisGroupObjectToRead, IKinematicFB kinematicFB, IKinematicsConfig kinematicsConfig)
        {
            // Augment list as needed to match number of axes
            int axisCount = kinematicFB.AxisNames.Count;
            for (int i = 0; i < axisCount; i++)
            {
                kinematicsConfig.AxisMapping.Add("");
            }

            IKinematicsConfig toolKinematics = axisGroupObjectToRead?.ToolKinematics;

            if (toolKinematics?.AxisMapping?.Count > 0 == true)
            {
                // Preserve existing axis mapping from the tool
                int count = toolKinematics.AxisMapping.Count;
                for (int i = 0; i < count; i++)
                {
                    if (kinematicsConfig.AxisMapping.Count > i)
                    {
                        kinematicsConfig.AxisMapping[i] = toolKinematics.AxisMapping[i];
                    }
                }
            }
        }

        /// <summary>
        /// Determines the bus task. E.g. ethercat_master.
        /// </summary>
        /// <param name="obj">The object to determine the bus task for.</param>
        /// <returns><see cref="IMetaObject.Name"/> or <see cref="Resources.Resources.BusTaskName_Unknown"/> if no bus task could be found.</returns>
        public static string DetermineBusTaskName(IAxisGroupObject obj)
        {
            Guid guid = APEnvironment.CreateAxisGroupHelper.DetermineBusTask(obj);

            if (guid == Guid.Empty)
            {
                return Resources.Resources.BusTaskName_Unknown;
            }

            return APEnvironment.ObjectMgr.GetMetaObjectStub(obj.MetaObject.ProjectHandle, guid).Name;
        }

        private static IEnumerable<IKinematicFB> GetAllToolKinematicFBs(ICustomEditorObject editor)
        {
            try
            {
                return CONTROL_CREATION?.LookupKinematics(editor)?
                    .Where(kinematicFB => kinematicFB.IsToolKinematics)
                    .ToList();
            }
            catch (Exception ex)
            {
                APEnvironment.Engine?.MessageService?.Error(
                    Resources.Resources.Error_FailedToSetToolKinematic_Message +
                    $"'+ {nameof(IKinematicFB)}'" +
                    Environment.NewLine +
                    ex.Message
                );
            }

            return null;
        }

        /// <summary>
        /// Retrieves the main kinematics.
        /// </summary>
        /// <param name="editor">Robot editor</param>
        /// <returns>Kinematic Function Block configuration.</returns>
        public static IKinematicFB GetMainKinematicFB(ICustomEditorObject editor)
        {
            // read current axisGroupObject kinematic config
            IKinematicsConfig kinematicsConfig = editor?.GetMainKinematics(false);
            if (kinematicsConfig == null) return null;

            // read all available kinematics
            IEnumerable<IKinematicFB> kinematics;

            try
            {
                kinematics = CONTROL_CREATION?.LookupKinematics(editor);
            }
            catch (Exception ex)
            {
                APEnvironment.Engine?.MessageService?.Error(
                    Resources.Resources.Error_FailedToSetToolKinematic_Message +
                    $"'+ {nameof(IKinematicFB)}'" +
                    Environment.NewLine +
                    ex.Message
                );
                return null;
            }

            return GetFirstMatchingKinematic(editor, kinematicsConfig, kinematics);
        }

        /// <summary>
        /// Retrieves the tool kinematics.
        /// </summary>
        /// <param name="editor">Robot editor</param>
        /// <returns>Kinematic Function Block with tool kinematic configuration</returns>
        public static IKinematicFB GetToolKinematicFB(ICustomEditorObject editor)
        {
            // read current axisGroupObject kinematic config
            IKinematicsConfig kinematicsConfig = editor?.GetToolKinematics(false);
            if (kinematicsConfig == null) return null;

            // read all available kinematics
            IEnumerable<IKinematicFB> kinematics;

            try
            {
                kinematics = CONTROL_CREATION?.LookupKinematics(editor);
            }
            catch (Exception ex)
            {
                APEnvironment.Engine?.MessageService?.Error(
                    Resources.Resources.Error_FailedToSetToolKinematic_Message +
                    $"'+ {nameof(IKinematicFB)}'" +
                    Environment.NewLine +
                    ex.Message
                );
                return null;
            }

            return GetFirstMatchingKinematic(editor, kinematicsConfig, kinematics);
        }

        private static IKinematicFB GetFirstMatchingKinematic(ICustomEditorObject editor, IKinematicsConfig kinematicsConfig, IEnumerable<IKinematicFB> kinematics)
        {
            var matchingKinematics = new List<IKinematicFB>();

            IAxisGroupObject axisGroupObjectToRead = editor?.GetAxisGroupObject(false) ?? throw new NullReferenceException(Resources.Resources.Error_CouldNotCreate_Message + " IAxisGroupObject");

            if (kinematics == null || kinematicsConfig == null) return matchingKinematics.FirstOrDefault();

            var projectHandle = axisGroupObjectToRead.MetaObject.ProjectHandle;
            var guid = axisGroupObjectToRead.MetaObject.ParentObjectGuid;

            foreach (IKinematicFB kinematicFB in kinematics)
            {
                if (kinematicFB.GetQualifiedName(projectHandle, guid)
                               .Contains(kinematicsConfig.FBName))
                {
                    matchingKinematics.Add(kinematicFB);
                }
            }

            // More kinematics may contain the name of the active KinematicConfig, e.g. a kinematic and its tool variant.
            // Here, only the first kinematic that matches the KinematicConfig is returned.
            return matchingKinematics.FirstOrDefault();
        }

        /// <summary>
        /// Determines if a Kinematics is provided from Zallevia.
        /// Important: This will not work for 3rd party kinematics!
        /// </summary>
        /// <param name="mainKinematic">the main kinematics config.</param>
        /// <returns>True if the kinematic is a zallevia kinematic.</returns>
        public static bool IsZalleviaKinematic(IKinematicsConfig mainKinematic)
        {
            return mainKinematic != null && mainKinematic.FBName.StartsWith(Common.ZALLEVIA_IDENTIFIER);
        }

        public static bool IsPositionKinematic(ICustomEditorObject editor, IKinematicsConfig kinematicsConfig)
        {
            if (kinematicsConfig == null) return false;
            IKinematicFB mainKinematicFB = GetMainKinematicFB(editor);
            return mainKinematicFB != null ? mainKinematicFB.IsPositionKinematics : false;
        }

        /// <summary>
        /// Sets the preferred tool kinematic for the robot editor.
        ///
        /// If the preferred tool kinematic is already selected, no changes are applied.
        ///
        /// You will receive an error message if ElreVia DWIM RCP libs are not installed.
        ///
        /// </summary>
        /// <param name="editor">Robot editor</param>
        /// <param name="kinematicsName">Kinematic Function Block name.</param>
        /// <param name="toolSettings">settings of the configured tool</param>
        /// <returns>the tool kinematic with the provided name</returns>
        public static IKinematicsConfig SetToolKinematic(ICustomEditorObject editor, string kinematicsName, IToolSettings toolSettings)
        {
            IAxisGroupObject axisGroupObjectToRead = null;
            try
            {
                axisGroupObjectToRead = editor?.GetAxisGroupObject(false);
            }
            catch (InvalidObjectGuidException)
            {
            }

            if (axisGroupObjectToRead == null) return null;

            try
            {
                _allToolKinematicFBs = GetAllToolKinematicFBs(editor)?.ToList();
            }
            catch (InvalidProjectHandleException)
            {
                int? projectHandle = axisGroupObjectToRead.MetaObject?.ProjectHandle;
                APEnvironment.Engine?.MessageService?.Error(
                    Resources.Resources.Error_NoValidProjectHandle_Message
                    + $": '{projectHandle}' "
                    + nameof(IKinematicFB)
               );
                return null;
            }

            if (_allToolKinematicFBs == null || !_allToolKinematicFBs.Any() || string.IsNullOrEmpty(kinematicsName)) return null;

            // Retrieve requested Library instance
            List<IKinematicFB> installedKinematics = _allToolKinematicFBs?
                .Where(kin => kin.GetQualifiedName(axisGroupObjectToRead.MetaObject.ProjectHandle, axisGroupObjectToRead.MetaObject.ParentObjectGuid).Contains(kinematicsName))
                .ToList();
            // No kinematics found
            if (installedKinematics.Count == 0)
            {
                SetChangedToolKinematic(editor, null);
                return null;
            }

            IKinematicsConfig kinematicConfig = CreateKinematics(axisGroupObjectToRead, installedKinematics[0], toolSettings);

            // Check if the value actually changed
            bool changed = kinematicConfig?.FBName != axisGroupObjectToRead.ToolKinematics?.FBName;

            if (!changed)
            {
                if (kinematicConfig?.ParameterValues != null)
                {
                    foreach (IParameterValue parameter in kinematicConfig.ParameterValues)
                    {
                        changed |= axisGroupObjectToRead.ToolKinematics?.ParameterValues?.Any(p => p.Name == parameter.Name && p.Value != parameter.Value) == true;
                    }
                }
            }

            if (!changed)
            {
                changed = axisGroupObjectToRead.ToolKinematics?.AxisMapping == null
                    || !axisGroupObjectToRead.ToolKinematics.AxisMapping
                   .SequenceEqual(kinematicConfig.AxisMapping);
            }

            if (!changed) return kinematicConfig;

            SetChangedToolKinematic(editor, kinematicConfig);

            return kinematicConfig;
        }

        private static void SetChangedToolKinematic(ICustomEditorObject editor, IKinematicsConfig toolKinematic)
        {
            IAxisGroupObject axisGroupObjectToWrite = editor.GetAxisGroupObject(true) ?? throw new NullReferenceException(Resources.Resources.Error_CouldNotCreate_Message + " IAxisGroupObject");
            axisGroupObjectToWrite.ToolKinematics = toolKinematic;
        }

        /// <summary>
        /// Creates the kinematics selector for the robot editor.
        ///
        /// You will receive an error message if ElreVia DWIM RCP libs are not installed.
        ///
        /// </summary>
        /// <param name="robotEditor">Robot editor</param>
        /// <param name="isToolKinematic">Retrieve tool kinematics if true.</param>
        public static void TryCreateKinematicsSelector(ICustomEditorObject robotEditor, bool isToolKinematic)
        {
            try
            {
                CONTROL_CREATION?.CreateKinematicsSelector(robotEditor, isToolKinematic);
            }
            catch (Exception ex)
            {
                APEnvironment.Engine?.MessageService?.Warning(
                    Resources.Resources.Error_CouldNotCreate_Message +
                    " KinematicsHelper" +
                    $" (isToolKinematic = {isToolKinematic} " +
                    ex.InnerException
                );
            }
        }
    }
}
