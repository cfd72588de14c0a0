/*
 * Defines a robot project object that stores serialized limit, base, tool, kinematics and task
 * settings, and feeds generated declaration code into the language model. The constructor obtains
 * an axis-object creation component, throws if it is unavailable, and subscribes to the
 * before-compile and project-load-finished events. Both events lead to
 * LanguageModelMgrOnBeforeCompile, which puts this object into the language model and then asks
 * the component for implicit calls. GetLanguageModel builds a VAR_GLOBAL block that declares an
 * FR_Robot instance named after the meta object. That block wires in the axis group, the base and
 * limit settings, and the system-variable count and address, taken from a related global variable
 * list that FtlGvlObject looks up lazily.
 */
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Robot.ConfigurationTabs.BaseTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.ToolTab;
using Zallevia.Robotics.Robot.RobotObjectConfig;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using System;
using System.Collections.Generic;
using System.Text;
using Zallevia.Robotics.Resources;
using System.Linq;

namespace Zallevia.Robotics.Robot.RobotObject
{
    [TypeGuid("{1DB705A5-5EBA-40D1-8977-9754F2C73329}")]
    [StorageVersion("3.5.10.281")]
    public class RobotObject : RobotObjectBase, IRobotObject
    {
        /// <summary>
        /// Set once in the constructor; it is non-null in any instance whose construction
        /// succeeded, because a null result throws there.
        /// </summary>
        private IAxisObjectLMCreation2 _axisObjectLmCreation;
        /// <summary>
        /// Cache filled on the first read of FtlGvlObject and reused after that.
        /// </summary>
        private IFTLGlobalVarList _ftlGvlObject;
        /// <summary>
        /// Backing field for Tasks; it stays null until Tasks is first read or assigned.
        /// </summary>
        private IAxisGroupTasks _tasks;
        /// <summary>
        /// Backing field for Id; it stays 0 after the parameterless constructor until Id is
        /// assigned a nonzero value.
        /// </summary>
        private uint _id;

        /// <summary>
        /// For a meta object named "R1" this gives "R1_AxisGroup"; with no meta object the null
        /// name concatenates as empty, giving "_AxisGroup".
        /// </summary>
        private string MetaObjectFullName => MetaObject?.Name + "_AxisGroup";

        /// <summary>
        /// The first access dereferences MetaObject and the looked-up object, so it needs an
        /// attached meta object and an existing matching list.
        /// </summary>
        private IFTLGlobalVarList FtlGvlObject => _ftlGvlObject ?? (_ftlGvlObject = (IFTLGlobalVarList)GetFtlGvlObject(MetaObject.ProjectHandle).Object);

        #region Properties

        [DefaultSerialization("Limits")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public ILimitSettings Limits { get; set; } = new LimitSettings();

        [DefaultSerialization("BaseSettings")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public IBaseSettings BaseSettings { get; set; } = new BaseSettings();

        [DefaultSerialization("ToolSettings")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public IToolSettings ToolSettings { get; set; } = new ToolSettings();

        /// <summary>
        /// A public field rather than a property; each newly constructed instance starts with a
        /// fresh random Guid.
        /// </summary>
        [DefaultSerialization("RobotGvlGuid")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public Guid RobotGvlGuid = Guid.NewGuid();

        #endregion Properties

        #region Constructors

        public RobotObject()
        {
            // If ComponentManager.Singleton is null, the null-conditional call yields null and the
            // check below throws.
            _axisObjectLmCreation = ComponentManager.Singleton?.TryCreateInstance<IAxisObjectLMCreation2>(Common.AXIS_OBJECT_LM_CREATION_GUID);
            if (_axisObjectLmCreation == null)
            {
                throw new Exception(Resources.Resources.WrongAxisGroupVersionInstalledError);
            }

            // Enable Axis group module code
            _axisObjectLmCreation?.EnableAxisGroupImplicitCodeCreation();

            // Both subscriptions end in the same handler, so implicit code is regenerated before
            // each compile and once after a project finishes loading.
            APEnvironment.LanguageModelMgr.BeforeCompile += LanguageModelMgrOnBeforeCompile;
            Main.ProjectLoadFinished += OnProjectLoadFinished;
        }

        /// <summary>
        /// Passes null event arguments, which the handler never reads.
        /// </summary>
        private void OnProjectLoadFinished(object sender, EventArgs e)
        {
            // See,also:
            // https://forge.elrevia.com/forge/plugins/mediawiki/wiki/extensibility-sdk/index.php/Extensions_Programming_Guide#Project_Save_Routine
            //
            // The above description says:
            // "If you need to do additional implicit code actions (e.g. from within the object’s BeforeSave event handler),
            //  you need to call
            //  the ILanguageModelManager2.CheckForObsoleteImplicitDeclarations()[77] and
            //  ILanguageModelManager2.CheckForObsoleteImplicitCalls()[77] methods. "
            //
            // In this case we'll just force calling the languagemodel manager...
            LanguageModelMgrOnBeforeCompile(this, null);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so component lookup and event
        /// subscription happen before Id is set; an id of 0 throws in the Id setter.
        /// </summary>
        public RobotObject(uint id) : this()
        {
            Id = id;

            ToolSettings.OffsetX = 0;
            ToolSettings.OffsetY = 0;
            ToolSettings.OffsetZ = 0;
            ToolSettings.OffsetC = 0;
        }

        #endregion Constructors

        /// <summary>
        /// Delegates the top-level placement decision for the given project to Common.
        /// </summary>
        public override bool AcceptsTopLevel(int projectHandle) => Common.AcceptsTopLevel(projectHandle);

        #region IAxisGroupObject2 members

        /// <summary>
        /// Same text as MetaObjectFullName, for example "R1_AxisGroup".
        /// </summary>
        public string FBInstanceName => MetaObjectFullName;

        [DefaultSerialization("Tasks")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public IAxisGroupTasks Tasks
        {
            get
            {
                // Lazily creates default tasks on first read, so the getter never returns null;
                // the setter below rejects null to keep that rule.
                return _tasks ?? (_tasks = new RobotAxisGroupTasks());
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Tasks");
                }

                _tasks = value;
            }
        }

        /// <summary>
        /// Returns a new tasks object for the given planning task name without assigning it to
        /// Tasks.
        /// </summary>
        public IAxisGroupTasks CreateTasksObject(string stPlanningTaskName)
        {
            return new RobotAxisGroupTasks(stPlanningTaskName);
        }

        #endregion IAxisGroupObject2 members

        #region IRobotObject members

        /// <inheritdoc />
        [DefaultSerialization("Id")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public uint Id
        {
            get
            {
                return _id;
            }

            set
            {
                // Zero is rejected, so a valid Id is always at least 1.
                if (value == 0)
                {
                    throw new ArgumentException();
                }
                _id = value;
            }
        }

        [DefaultSerialization("MainKinematics")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public IKinematicsConfig MainKinematics { get; set; }

        [DefaultSerialization("ToolKinematics")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public IKinematicsConfig ToolKinematics { get; set; }

        #endregion IRobotObject members

        #region IKinematicsConfigFactory members

        /// <summary>
        /// Returns a new configuration for the given function block name; it is not stored in
        /// MainKinematics or ToolKinematics.
        /// </summary>
        public IKinematicsConfig CreateKinematicsConfig(string stFBName)
        {
            return new RobotKinematicsConfig(stFBName);
        }

        #endregion IKinematicsConfigFactory members

        #region IObject members

        /// <inheritdoc />
        public void EditEditorViewFactoryList(IList<Guid> editorViewFactoryGuids, Type objectType, Type[] embeddedObjectTypes)
        {
            // Applies to any type implementing IRobotObject, not only this class; if the Guid is
            // not in the list, Remove simply returns false.
            if (typeof(IRobotObject).IsAssignableFrom(objectType))
            {
                editorViewFactoryGuids.Remove(new Guid("D66ABA92-EDB0-4726-97E2-DF560E6CAA7F"));
            }
        }

        #endregion IObject members

        #region private

        /// <summary>
        /// Finds a stub of the IFTLGlobalVarList type through the helper, passing this object's
        /// Guid, and opens it for reading; returns null when no stub is found.
        /// </summary>
        private IMetaObject GetFtlGvlObject(int projectHandle)
        {
            IMetaObjectStub stub = ElreViaHelper.GetMosOfType<IFTLGlobalVarList>(projectHandle, MetaObject.ObjectGuid);
            return stub != null ? APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, stub.ObjectGuid) : null;
        }


        /// <summary>
        /// Handler for the LM Before-Compile event.
        ///
        /// Adds the implicit code of "our" robot object to the language model.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The <see cref="CompileEventArgs"/> instance containing the event data.</param>
        private void LanguageModelMgrOnBeforeCompile(object sender, CompileEventArgs e)
        {
            // Skips objects that are not yet attached to a project or have no Guid.
            if (MetaObject == null || MetaObject.ObjectGuid == Guid.Empty)
            {
                return;
            }

            try
            {
                // If the object is not found in the object manager, the read-mode check is skipped
                // and code generation goes ahead.
                if (APEnvironment.ObjectMgr.ExistsObject(MetaObject.ProjectHandle, MetaObject.ObjectGuid))
                {
                    // If the robot object is not in "read" mode, the compile cycle was triggered
                    // from a modified state, we do not want to create the code yet, since otherwise
                    // manual code modifications are gone when the object is discarded:
                    IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToRead(MetaObject.ProjectHandle, MetaObject.ObjectGuid);
                    if (mo == null)
                    {
                        return;
                    }
                }

                // Recreate implicit code of type RobotObject
                APEnvironment.LanguageModelMgr.PutLanguageModel(this, false);

                // Add implicit calls...
                _axisObjectLmCreation?.CreateImplicitCalls(this);
            }
            catch (InvalidProjectHandleException)
            {
                // ignore
            }
            catch (Exception)
            {
                // This is somewhat ugly, but at least we can prevent our plugin to cause a general failure...
            }

        }

        /// <summary>
        /// For meta object "R1" this emits "R1 : FR_Robot := (" and "AxisGroup :=
        /// AxisGroupGVL_agR1_AxisGroup.R1_AxisGroup,". The settings fragments follow, each with a
        /// trailing comma, and the two system-variable entries close the initializer.
        /// </summary>
        private string GetDeclarationSnippetForRobotGvl(string systemVariablesGvlObjectName)
        {
            var ret = new StringBuilder();
            ret.AppendLine($"{{attribute '{CompileAttributes.ATTRIBUTE_GLOBAL_INIT_SLOT}' := '100000'}}");
            ret.AppendLine($"{{attribute '{CompileAttributes.ATTRIBUTE_LINK_ALWAYS}'}}");
            ret.AppendLine("{attribute 'generated_intellisense_item'}");
            ret.AppendLine("VAR_GLOBAL");
            ret.AppendFormat("{0} : FR_Robot := (\n", MetaObject.Name);
            ret.AppendFormat("\tAxisGroup := AxisGroupGVL_ag{0}.{0},\n", MetaObjectFullName);
            ret.AppendFormat("{0},\n", BaseSettings.ToGVLCode());
            ret.AppendFormat("{0},\n", Limits.ToGVLCode());
            // The third format argument supplies the comma separating this entry from
            // SystemVariables.
            ret.AppendFormat("\tSystemVariableCount := {0}.{1}{2}\n", systemVariablesGvlObjectName, LangModelNamingConstants.VarInfo_VariablesCountVarName, ",");
            // Last initializer entry, so it has no trailing comma before the closing ");".
            ret.AppendFormat("\tSystemVariables := ADR({0}.{1})\n", systemVariablesGvlObjectName, LangModelNamingConstants.VarInfo_VariablesArrayVarName);
            ret.AppendLine(");");
            ret.AppendLine("END_VAR");
            return ret.ToString();
        }
        #endregion private
        /// <summary>
        /// Reads FtlGvlObject, so it needs the related list to exist. The system-variables list
        /// name is that list's name plus VarInfoGvlSuffix.
        /// </summary>
        public string GetLanguageModel()
        {
            return GetDeclarationSnippetForRobotGvl(FtlGvlObject.MetaObject.Name + LangModelNamingConstants.VarInfoGvlSuffix);
        }
    }
}
