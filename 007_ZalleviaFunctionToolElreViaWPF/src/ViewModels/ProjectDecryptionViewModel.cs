using System;
using _3S.ElreVia.Core.Objects;
using Zallevia.SuiteUI.Contract;
using Zallevia.SuiteUI.Contract.Dialog;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

	/// <summary>
	/// The host dialog that asks for the project's password: Proceed hands the password to the IDE,
	/// Cancel cancels the opening of the project. Either closes the dialog.
	/// </summary>
	public class ProjectDecryptionViewModel : ICustomDialog
	{
		private readonly PromptEncryptionPasswordEventArgs _eventArgs;

		public ProjectDecryptionViewModel(PromptEncryptionPasswordEventArgs eventArgs)
		{
			_eventArgs = eventArgs;
		}

		public ViewReference Content { get; set; }

		public event EventHandler CloseRequested;

		public void Proceed(string password)
		{
			_eventArgs.Password = password;
			CloseRequested?.Invoke(this, EventArgs.Empty);
		}

		public void Cancel()
		{
			_eventArgs.Cancel = true;
			ElreVia.Singleton.ProjectManager.IsProjectOpenCanceledByUser = true;
			CloseRequested?.Invoke(this, EventArgs.Empty);
		}
	}
}
