/*
 * Shows a progress dialog while a registered command runs. The constructor subscribes to the
 * global command manager's executing and executed events, and Register maps a command Guid to the
 * dialog caption. When a registered command starts and no other command is being tracked, the
 * command is stored, the dialog is shown, and action reports update the dialog's message. When
 * that same command finishes, reporting is unhooked and the dialog is completed, no earlier than
 * two seconds after it opened.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using Zallevia.ElreVia.Contract;
using Zallevia.Common.Contract;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.PlugInSide.Dialog;

namespace Zallevia.FunctionTool.ElreViaWPF
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public class CommandProgressManager
    {
        private readonly IHostDialogService _hostDialogService;
        /// <summary>
        /// Captions keyed by command Guid; registering the same Guid again replaces its caption.
        /// </summary>
        private readonly Dictionary<Guid, string> _commands = new Dictionary<Guid, string>();

        private ICommand _command;
        private ProgressDialog _progressDialog;
        private DateTime _progressStart;

        public CommandProgressManager(IHostDialogService hostDialogService)
        {
            _hostDialogService = hostDialogService;
            APEnvironment.CommandManager.CommandExecuting += CommandManager_CommandExecuting;
            APEnvironment.CommandManager.CommandExecuted += CommandManager_CommandExecuted;
        }

        public void Register(Guid command, string caption)
        {
            _commands[command] = caption;
        }

        private void CommandManager_CommandExecuting(object sender, CommandExecutingEventArgs e)
        {
            if (_command == null && _commands.TryGetValue(e.CommandGuid, out string caption))
            {
                _command = e.Command;

                _progressStart = DateTime.Now;
                _progressDialog = new ProgressDialog {Caption = caption};
                _hostDialogService.ShowProgressDialogAsync(_progressDialog);

                ElreVia.Singleton.ActionReported.AddHandler(ActionReported);
            }
        }

        private void CommandManager_CommandExecuted(object sender, CommandExecutedEventArgs e)
        {
            if (_command != null && e.Command == _command)
            {
                ElreVia.Singleton.ActionReported.RemoveHandler(ActionReported);

                // Keeps the dialog up for at least two seconds. If the command took 0.5 s,
                // remaining is 1.5 s and completion is delayed. If it took 3 s, remaining is
                // negative and the dialog completes at once.
                var remaining = TimeSpan.FromSeconds(2) - (DateTime.Now - _progressStart);
                if (remaining > TimeSpan.Zero)
                {
                    // The dialog is copied to a local so the delayed continuation still completes
                    // it after the field is cleared below.
                    var progressDialog = _progressDialog;
                    Task.Delay((int)remaining.TotalMilliseconds).ContinueWith(t => progressDialog.FireCompletedAsync());
                }
                else
                {
                    _progressDialog.FireCompletedAsync();
                }

                // Clearing all three fields lets the next registered command open a new dialog.
                _progressStart = default;
                _progressDialog = null;
                _command = null;
            }
        }

        private void ActionReported(object sender, string message)
        {
            _progressDialog.Message = message;
        }
    }
}
