using System;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which will show the properties of the selected object in the active view.
    /// </summary>
    /// <seealso cref="StandardCommand" />
    public class PropertiesCommand : StandardCommand
    {
        /// <summary>
        /// Constructor <see cref="PropertiesCommand"/>
        /// </summary>
        public PropertiesCommand()
            : base(APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.View.Properties) as _3S.ElreVia.Core.Commands.IStandardCommand)
        {
        }

        /// <inheritdoc />
        public override bool IsEnabled(ISVNode[] selectedSvNodes)
        {
            var selectedObjects = GetSelectedObjects();
            return selectedObjects.Length == 1 &&
                   !ElreVia.Singleton.CommandManager.IsObjectCommandDisabled(selectedObjects[0], CommandGuid);
        }

        /// <inheritdoc />
        protected override ResultVoid Execute(string[] args, object parameter)
        {
            return InvokeHelper.SafeInvoke(() =>
            {
                if (args == null || args.Length != 2)
                {
                    var selectedObjects = GetSelectedObjects();
                    if (selectedObjects.Length != 1)
                        return;
                    args = new[]
                    {
                        ElreVia.Singleton.ProjectManager.PrimaryProject.Handle.ToString(),
                        selectedObjects[0].ToString()
                    };
                }

                try
                {
                    RaiseExecuting(this, args, parameter);
                    APEnvironment.CommandManager.ExecuteCommand(TypeGuids.Commands.View.Properties, args);
                }
                catch (Exception exception)
                {
                    APEnvironment.Frame.MessageService.Error(exception.Message);
                }
            });
        }

        /// <returns>Array of selected objects</returns>
        private static Guid[] GetSelectedObjects()
        {
            // Cast method did not work for World.SelectedObjects (as usual from elrevia)
            return ElreVia.Singleton.WorkspaceManager.ActiveWorkspace?.SelectedObjects.ToArray() ?? _defaultSelectedObjects;
        }

        /// <summary>
        /// Default if no <code>ActiveWorkspace</code> set
        /// </summary>
        private static readonly Guid[] _defaultSelectedObjects = new Guid[0];
    }
}
