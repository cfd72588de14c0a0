// Stands in for the Zallevia suite's contracts (Zallevia.SuiteUI.Contract, .Dialog, .Navigation, Zallevia.SuiteUI.WPF.Contract):
// the suite's dialogs, navigation and view provider that the ELREVIA function tool uses.
using System;
using System.Threading.Tasks;

namespace Zallevia.SuiteUI.Contract
{
	public class ViewReference
	{
		public ViewReference(Guid viewGuid)
			: this(viewGuid, Guid.Empty)
		{
		}

		public ViewReference(Guid viewGuid, Guid sourceGuid)
		{
			ViewGuid = viewGuid;
			SourceGuid = sourceGuid;
		}

		public Guid ViewGuid { get; }

		public Guid SourceGuid { get; }
	}
}

namespace Zallevia.SuiteUI.Contract.Dialog
{
	public enum DialogResult
	{
		None,
		Ok,
		Cancel,
	}

	public class DialogButton
	{
	}

	public interface ICustomDialog
	{
		ViewReference Content { get; }

		event EventHandler CloseRequested;
	}

	public interface IFileDialog
	{
	}

	public interface IFolderBrowserDialog
	{
	}

	public interface IProgressDialog
	{
	}

	public interface IHostDialogService2 : IHostDialogService, IDisposable
	{
		event EventHandler DialogOpening;

		event EventHandler DialogClosed;

		Task ShowCustomDialogAsync(ICustomDialog customDialog);

		Task<int> ShowMessageDialogAsync(string text, string caption, DialogIcon icon, params DialogButton[] buttons);

		Task<DialogResult> ShowOpenFileDialogAsync(IFileDialog openFileDialog);

		Task<DialogResult> ShowSaveFileDialogAsync(IFileDialog saveFileDialog);

		Task<DialogResult> ShowFolderBrowserDialogAsync(IFolderBrowserDialog folderBrowserDialog);

		Task ShowProgressDialogAsync(IProgressDialog progressDialog);

		Task ShowOverlayPageAsync(ViewReference view);

		Task HideOverlayPageAsync();
	}
}

namespace Zallevia.SuiteUI.Contract.Navigation
{
	public interface INavigationService
	{
		Task NavigateToAsync(Uri uri);
	}
}

namespace Zallevia.SuiteUI.WPF.Contract
{
	public interface IWpfViewProviderService
	{
		Task<System.Windows.FrameworkElement> GetViewAsync(Guid guid, uint backgroundColor);

		Task SuspendViewAsync(Guid guid);

		Task ResumeViewAsync(Guid guid);

		Task DisposeViewAsync(Guid guid);
	}
}
