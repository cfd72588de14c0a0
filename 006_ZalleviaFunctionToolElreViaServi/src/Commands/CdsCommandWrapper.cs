/*
 * Adapts an ElreVia command to the CdsCommand base by copying its metadata once at construction
 * and keying every later call to the command manager by the command's type GUID. Enabled and
 * visible checks go through the manager's safe getters, and execution runs through
 * ElreVia.Singleton.Invoke, raises the static Executing event, then executes by GUID. With a null
 * command only the text fields and batch commands are set to empty values, leaving ElreViaCommand
 * null and CommandGuid as Guid.Empty.
 */
using System;
using System.Linq;
using System.Reflection;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// This abstract class provides base logic for wrapping _3S.ElreVia.Core.Commands.ICommand (ELREVIA' command implementation).
    /// This class should be wrapping such a command exactly one time.
    /// </summary>
    public abstract class CdsCommandWrapper : CdsCommand
    {
        protected CdsCommandWrapper(ICommand elreviaCommand)
        {
            if (elreviaCommand == null)
            {
                Name = string.Empty;
                ToolTipText = string.Empty;
                Description = string.Empty;
                BatchCommands = new string[0];
            }
            else
            {
                ElreViaCommand = elreviaCommand;
                // The GUID comes from the TypeGuidAttribute on the concrete command type, not from
                // the instance.
                CommandGuid = elreviaCommand.GetType().GetCustomAttribute<TypeGuidAttribute>().Guid;
                Name = ElreViaCommand.Name;
                SmallIcon = elreviaCommand.SmallIcon;
                LargeIcon = elreviaCommand.LargeIcon;
                ToolTipText = elreviaCommand.ToolTipText;
                Description = elreviaCommand.Description;
                BatchCommands = elreviaCommand.BatchCommand;
                Category = elreviaCommand.Category;
            }
        }

        public ICommand ElreViaCommand { get; }
        public Guid CommandGuid { get; }

        public override bool IsEnabled(_3S.ElreVia.Core.Objects.ISVNode[] selectedSVNodes)
        {
            var cmdManager = ElreVia.Singleton.CommandManager;
            // A command disabled on any one selected node disables it overall; an empty selection
            // makes Any false, so only GetSafeEnabled decides.
            var anyNodeCommandDisabled = selectedSVNodes.Any(svn => cmdManager.IsObjectCommandDisabled(svn.ObjectGuid, CommandGuid));

            return !anyNodeCommandDisabled && CommandManager.GetSafeEnabled(CommandGuid);
        }

        public override bool IsVisible(bool contextMenu)
        {
            return CommandManager.GetSafeIsVisible(CommandGuid, contextMenu);
        }

        protected override ResultVoid Execute(string[] args, object parameter)
        {
            return ElreVia.Singleton.Invoke(() => InvokeHelper.SafeInvoke(() =>
            {
                // Listeners to Executing are notified before the manager executes the command,
                // with the same args and parameter.
                RaiseExecuting(this, args, parameter);
                APEnvironment.CommandManager.ExecuteCommand(CommandGuid, args);
            }));
        }

        protected override bool HandleInvokeException(Exception ex)
        {
            // do not report error because user already got a message box (ST0075)
            if (CommandGuid == TypeGuids.Commands.StaticAnalysis.RunStaticAnalysis)
            {
                // Returning true makes SafeInvoke skip logging the exception for the static
                // analysis command.
                return true;
            }

            return base.HandleInvokeException(ex);
        }

        private static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
