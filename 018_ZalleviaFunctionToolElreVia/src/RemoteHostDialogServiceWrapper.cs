/*
 * Wraps a remote host dialog service, which may be null, so that the tool can call it without
 * checks. Every call goes through SafeInvoke and the null-conditional operator, and a fallback
 * task replaces a null result. Dialog events from the remote service are re-raised with this
 * wrapper as the sender.
 */
using System;
using System.Threading.Tasks;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.SuiteUI.Contract;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.PlugInSide.Dialog;
using Zallevia.ToolSuite.SDK.Threading;

namespace Zallevia.FunctionTool.ElreVia
{
    public class RemoteHostDialogServiceWrapper : RemoteObjectWrapper, IHostDialogService2
    {
        /// <summary>
        /// Cleared once the remote object becomes unreachable; from then on every call returns its
        /// fallback.
        /// </summary>
        private IHostDialogService2 _hostDialogService = null;

        public RemoteHostDialogServiceWrapper(IHostDialogService2 hostDialogService)
        {
            _hostDialogService = hostDialogService;
            // Events are hooked only when a real service was supplied; with null they are never
            // raised.
            if (_hostDialogService is not null)
            {
               _hostDialogService.DialogOpening += _hostDialogService_DialogOpening;
                _hostDialogService.DialogClosed += _hostDialogService_DialogClosed;
            }
        }

        private void _hostDialogService_DialogClosed(object sender, EventArgs e)
        {
            DialogClosed?.Invoke(this, EventArgs.Empty);
        }

        private void _hostDialogService_DialogOpening(object sender, EventArgs e)
        {
            DialogOpening?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Dropping the reference turns every later call into a no-op that returns the fallback
        /// task.
        /// </summary>
        protected override void OnRemoteObjectUnreachable()
        {
            _hostDialogService = null;
        }

        public void Dispose()
        {
            SafeInvoke(() =>
            {
                _hostDialogService?.Dispose();
            });
        }

        public Task ShowCustomDialogAsync(ICustomDialog customDialog)
        {
            // SafeInvoke is given null as its second argument, and a null result from it becomes a
            // completed task, so callers always get a task to await.
            return SafeInvoke<Task>(() =>
            {
                return _hostDialogService?.ShowCustomDialogAsync(customDialog);
            }, null) ?? Task.CompletedTask;
        }

        public event EventHandler DialogOpening;
        public event EventHandler DialogClosed;

        /// <summary>
        /// The fallback result is 0 when no service answers.
        /// </summary>
        public Task<int> ShowMessageDialogAsync(string text, string caption, DialogIcon icon, params DialogButton[] buttons)
        {
            return SafeInvoke<Task<int>>(() =>
            {
                return _hostDialogService?.ShowMessageDialogAsync(text, caption, icon, buttons);
            }, null) ?? Task.FromResult(0);
        }

        public Task ShowMessageDialogAsync(string message, string caption, DialogIcon icon, DialogButtons buttons)
        {
            return SafeInvoke<Task>(() =>
            {
                return _hostDialogService?.ShowMessageDialogAsync(message, caption, icon, buttons);
            }, null) ?? Task.CompletedTask;
        }

        /// <summary>
        /// The file and folder dialogs fall back to default(DialogResult).
        /// </summary>
        public Task<DialogResult> ShowOpenFileDialogAsync(IFileDialog openFileDialog)
        {
            return SafeInvoke<Task<DialogResult>>(() =>
            {
                return _hostDialogService?.ShowOpenFileDialogAsync(openFileDialog);
            }, null) ?? Task.FromResult(default(DialogResult));
        }

        public Task<DialogResult> ShowSaveFileDialogAsync(IFileDialog saveFileDialog)
        {
            return SafeInvoke<Task<DialogResult>>(() =>
            {
                return _hostDialogService?.ShowSaveFileDialogAsync(saveFileDialog);
            }, null) ?? Task.FromResult(default(DialogResult));
        }

        public Task<DialogResult> ShowFolderBrowserDialogAsync(IFolderBrowserDialog folderBrowserDialog)
        {
            return SafeInvoke<Task<DialogResult>>(() =>
            {
                return _hostDialogService?.ShowFolderBrowserDialogAsync(folderBrowserDialog);
            }, null) ?? Task.FromResult(default(DialogResult));
        }

        public Task ShowProgressDialogAsync(IProgressDialog progressDialog)
        {
            return SafeInvoke<Task>(() =>
            {
                return _hostDialogService?.ShowProgressDialogAsync(progressDialog);
            }, null) ?? Task.CompletedTask;
        }

        public Task ShowOverlayPageAsync(ViewReference view)
        {
            return SafeInvoke<Task>(() =>
            {
                // Overlay show and hide likewise complete immediately when no service is present.
                return _hostDialogService?.ShowOverlayPageAsync(view);
            }, null) ?? Task.CompletedTask;
        }

        public Task HideOverlayPageAsync()
        {
            return SafeInvoke<Task>(() =>
            {
                return _hostDialogService?.HideOverlayPageAsync();
            }, null) ?? Task.CompletedTask;
        }
    }
}
