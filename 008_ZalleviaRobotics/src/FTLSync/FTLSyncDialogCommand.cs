/*
 * Defines a ELREVIA list command that opens the FTL synchronization view, either for the whole
 * project or for the single item selected in the project tree. The host gets one argument per
 * subcommand from CreateBatchArguments(int) and passes it back to ExecuteBatch. ExecuteBatch
 * checks the argument, works out from the current selection which object to compare, and hands the
 * project handle, object GUID and compare mode to the sync view service. IsVisible shows the
 * context-menu entry only for a suitable selection, while the menu and toolbar entries are always
 * shown and enabled.
 */
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;
using System;
using System.Drawing;
using System.ComponentModel;
using _3S.ElreVia;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.FTLSync
{
    [TypeGuid(ClassGuid)]
    public class FTLSyncDialogCommand : IListCommand
    {
        public const string ClassGuid = "{3F56E40F-A32E-493A-BC9E-E71250EA2CC7}";

        public Guid Category
        {
            get
            {
                Guid guid;
                // Guid.TryParse leaves guid as Guid.Empty if the literal cannot be parsed, so this
                // getter never throws.
                Guid.TryParse("{40C4AB79-40C6-4b83-BA8E-94A81D2F4725}", out guid);
                return guid;
            }
        }

        public string Name
        {
            get
            {
                return Resources.Resources.FTLProjectSyncCommandName;
            }
        }

        public string Description
        {
            get
            {
                return Resources.Resources.FTLProjectSyncCommandName;
            }
        }

        public string ToolTipText
        {
            get
            {
                return Resources.Resources.FTLProjectSyncCommandToolTip;
            }
        }

        public Icon SmallIcon
        {
            get
            {
                return Resources.Resources.ftl_project;
            }
        }

        public Icon LargeIcon
        {
            get
            {
                return Resources.Resources.ftl_project;
            }
        }

        public bool Enabled
        {
            get
            {
                // Enabled asks for the non-context-menu case, which always returns true, so the
                // command is never disabled in the menu or toolbar.
                return IsVisible(false);
            }
        }

        public string[] BatchCommand
        {
            get { return null; }
        }

        public void AddedToUI()
        {

        }

        public string[] CreateBatchArguments()
        {
            // The parameterless variant yields one empty string, and ExecuteBatch treats anything
            // other than "Selected Object" as a full sync, so this argument runs the Full mode.
            return new[] { "" };
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException("FTLSyncDialogCommand arguments");
            }

            // Exactly one argument is accepted, and it selects the sync mode.
            if (arguments.Length < 1)
            {
                throw new BatchTooFewArgumentsException(new[] { typeof(FTLSyncDialogCommand).Name }, arguments.Length, 1);
            }

            if (arguments.Length > 1)
            {
                throw new BatchTooManyArgumentsException(new[] { typeof(FTLSyncDialogCommand).Name }, arguments.Length, 1);
            }

            var project = APEnvironment.Engine?.Projects?.PrimaryProject;
            if (project == null)
            {
                throw new Exception(Resources.Resources.Error_NoActiveApplicationFound_Message);
            }

            // Guid.Empty reaches the sync view whenever no specific object is chosen: for a full
            // sync, for a selected robot, or when zero or several nodes are selected in
            // selected-object mode.
            var objectGuid = Guid.Empty;

            var isSelectedObjectCommand = arguments[0] == SyncCommandTypes.SelectedObject;
            if (isSelectedObjectCommand && project != null && project.SelectedSVNodes?.Length == 1)
            {
                var meta = project.GetSingleSelectedNodeMos();
                if (meta == null)
                {
                    // If the single selection cannot be resolved to metadata, the command ends
                    // without showing a view or raising an error.
                    return;
                }

                if (!FTLHelper.IsValidFTLType(meta.ObjectType))
                {
                    throw new ArgumentException(Resources.Resources.Error_FTL_FailedToSyncObjectType, meta.Name);
                }

                // Robot is the top level, so ignore it
                if (!typeof(IRobotContainerObject).IsAssignableFrom(meta.ObjectType))
                {
                    // when selected a project root, bubble up to the robot and sync all
                    if (typeof(IFTLProjectContainerObject).IsAssignableFrom(meta.ObjectType))
                    {
                        objectGuid = meta.ParentObjectGuid;
                    }
                    else
                    {
                        objectGuid = meta.ObjectGuid;
                    }
                }
            }


            // The mode follows the argument alone, so a selected-object request with no usable
            // selection still opens in SelectedObject mode with an empty GUID.
            var compareMode = isSelectedObjectCommand ? CompareMode.SelectedObject : CompareMode.Full;

            APEnvironment.SyncViewService.ShowSyncView(project.Handle, objectGuid, compareMode);
        }

        public bool IsVisible(bool isContextMenu)
        {
            var project = APEnvironment.Engine?.Projects?.PrimaryProject;

            if (isContextMenu)
            {
                // The context-menu entry appears only for exactly one selected node whose object
                // type passes FTLHelper.IsValidFTLType; a null metadata result is passed on as a
                // null type.
                if (project != null && project.SelectedSVNodes?.Length == 1)
                {
                    return FTLHelper.IsValidFTLType(project.GetSingleSelectedNodeMos()?.ObjectType);
                }

                return false;
            }

            // else: it is the toolbar and menu variant
            return true;
        }

        public void RemovedFromUI()
        {

        }

        private static class SyncCommandTypes
        {
            public const string Full = "Full";
            public const string SelectedObject = "Selected Object";
        }

        public string[] CreateBatchArguments(int nIndex)
        {
            // Indexes 0 and 1 follow the order of Subcommands, so both lists must keep the same
            // order; any other index falls back to Full.
            switch (nIndex)
            {
                case 0:

                    return new[] { SyncCommandTypes.Full };
                case 1:
                    return new[] { SyncCommandTypes.SelectedObject };
                default:
                    return new[] { SyncCommandTypes.Full };
            }

        }

        public String[] Subcommands { get; } =
        {
            Resources.Resources.FTLSync_Full_Command_Text,
            Resources.Resources.FTLSync_SelectedObject_Command_Text
        };
    }
}
