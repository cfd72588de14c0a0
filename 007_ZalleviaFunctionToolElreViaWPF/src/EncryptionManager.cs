/*
 * Responds to the object manager's request for a project encryption password. It marks the current
 * project as encrypted and shows a decryption dialog whose view model is built from the request's
 * event arguments. Init hooks the request event, and each request replaces the view model exposed
 * through ProjectDecryptionViewModel.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;
using Zallevia.FunctionTool.ElreViaWPF.Views;
using Zallevia.SuiteUI.Contract;
using Zallevia.ToolSuite.SDK.Threading;

namespace Zallevia.FunctionTool.ElreViaWPF
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public class EncryptionManager : ManagerBase
    {
        private Zallevia.FunctionTool.ElreViaWPF.ViewModels.ProjectDecryptionViewModel _projectDecryptionViewModel;
        protected override void Init()
        {
            base.Init();
            APEnvironment.ObjectMgr.ProvideEncryptionPassword += ObjectMgrOnProvideEncryptionPassword;
        }

        public ProjectDecryptionViewModel ProjectDecryptionViewModel => _projectDecryptionViewModel;

        private void ObjectMgrOnProvideEncryptionPassword(object sender, PromptEncryptionPasswordEventArgs e)
        {
            ElreVia.Singleton.ProjectManager.IsProjectEncrypted = true;
            var host = ElreVia.Singleton.GetInstance<Zallevia.SuiteUI.Contract.Dialog.IHostDialogService>();
            // A new view model is created for every request, so the property returns the one from
            // the latest request, or null before any request arrives.
            _projectDecryptionViewModel = new ProjectDecryptionViewModel(e);
            _projectDecryptionViewModel.Content = new ViewReference(ProjectDecryptionView.ViewGuid);
            host.ShowCustomDialogAsync(_projectDecryptionViewModel).WaitEx();
        }
    }
}
