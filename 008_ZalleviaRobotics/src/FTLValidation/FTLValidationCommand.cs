/*
 * A user command that validates the one node selected in the primary project's tree through an
 * FTLValidator, and shows a message box when the result is not valid. ExecuteBatch needs exactly
 * one argument, which CreateBatchArguments supplies as a single empty string. Before validating,
 * it checks that a primary project exists and that exactly one node is selected. In a context
 * menu, IsVisible shows the command only for a single selected node of an FTL type; elsewhere it
 * always shows it. Enabled uses the non-context-menu case, so it is always true.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.FTLValidation
{
    [TypeGuid(ClassGuid)]
    public class FTLValidationCommand : IStandardCommand
    {
        public const string ClassGuid = "{703E819C-2089-4A97-9E86-C438BC93DBD8}";

        /// <summary>
        /// One validator per command instance; its constructor subscribes to the language model
        /// manager's BeforeCompile event, so each command instance adds one such subscription.
        /// </summary>
        private readonly FTLValidator _ftlValidator = new FTLValidator();

        public Guid Category => new Guid("{40C4AB79-40C6-4b83-BA8E-94A81D2F4725}");
        public string Name => Resources.Resources.FTLValidationCommandName;
        public string Description => Resources.Resources.FTLValidationCommandName;
        public string ToolTipText => Resources.Resources.FTLValidationCommandToolTip;
        public Icon SmallIcon => Resources.Resources.ftl_project;
        public Icon LargeIcon => Resources.Resources.ftl_project;
        public bool Enabled => IsVisible(false);
        public string[] BatchCommand => null;

        public void AddedToUI()
        {
            // intentionally empty
        }

        public string[] CreateBatchArguments()
        {
            // A single empty string, which matches the one argument ExecuteBatch requires;
            // ExecuteBatch never reads the argument's value.
            string[] arguments = { string.Empty };
            return arguments;
        }

        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException("FTLValidationCommand arguments");
            }

            if (arguments.Length < 1)
            {
                throw new BatchTooFewArgumentsException(new[] { nameof(FTLValidationCommand) }, arguments.Length, 1);
            }

            if (arguments.Length > 1)
            {
                throw new BatchTooManyArgumentsException(new[] { nameof(FTLValidationCommand) }, arguments.Length, 1);
            }

            // This check runs before the selection test so that a missing project raises its own
            // message; without it a null project would fall into the selected-nodes error below.
            if (APEnvironment.Engine?.Projects?.PrimaryProject == null)
            {
                throw new Exception(Resources.Resources.Error_NoActiveApplicationFound_Message);
            }

            if (APEnvironment.Engine?.Projects?.PrimaryProject is { SelectedSVNodes.Length: 1 })
            {
                _3S.ElreVia.Core.Objects.IMetaObjectStub mos = ElreViaHelper.GetSingleSelectedNodeMos(APEnvironment.Engine.Projects.PrimaryProject);
                // If the selected node has no stub, the command ends quietly with no message.
                if (mos == null) return;

                // ExecuteBatch returns void, so it waits synchronously on the validation task
                // here.
                Zallevia.Robotics.FTLValidation.Interface.IFTLValidationResult valResult = ValidateObjectAsync(APEnvironment.Engine.Projects.PrimaryProject.Handle, mos.ObjectGuid).ConfigureAwait(false).GetAwaiter().GetResult();
                if (!valResult.IsValid)
                {
                    // Only an invalid result opens a box; a valid result ends the command
                    // silently.
                    System.Windows.MessageBox.Show(valResult.ErrorMessage, Resources.Resources.Error_FTL_ValidationFailed_Message, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                // Zero selected nodes or several selected nodes both end up here.
                throw new ArgumentOutOfRangeException(Resources.Resources.Error_SelectedNodesNotOne_Message);
            }
        }

        private Task<Zallevia.Robotics.FTLValidation.Interface.IFTLValidationResult> ValidateObjectAsync(int projectHandle, Guid objectGuid)
        {
            // Reads the object through the object manager and hands the validator its object
            // rather than the stub, because the validator decides by that object's type.
            return _ftlValidator.ValidateAsync(APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object);
        }

        public bool IsVisible(bool isContextMenu)
        {
            var project = APEnvironment.Engine?.Projects?.PrimaryProject;
            if (isContextMenu)
            {
                if (project is { SelectedSVNodes.Length: 1 })
                {
                    // In a context menu the command is visible only when the single selected
                    // node's object type is an FTL type.
                    return FTLHelper.IsValidFTLType(ElreViaHelper.GetSingleSelectedNodeMos(project)?.ObjectType);
                }
                return false;
            }

            // Outside context menus the command is always visible, which also makes Enabled always
            // true.
            return true;
        }

        public void RemovedFromUI()
        {
            // intentionally empty
        }
    }
}
