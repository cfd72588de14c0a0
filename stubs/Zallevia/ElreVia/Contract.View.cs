// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ElreVia.Contract.View): the ElreVia views and frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Zallevia.Common.Contract;

namespace Zallevia.ElreVia.Contract.View
{
	public interface ICdsWinFormWrapper
	{
		IntPtr Handle { get; }

		string Text { get; set; }

		string Cursor { get; set; }

		WindowState WindowState { get; set; }

		void Activate();

		void BringToFront();

		void Close();

		void Focus();
	}

	public interface ICdsFrame
	{
		T OpenEditorView<T>(Guid objectGuid, Guid factoryGuid, string instanceData, Guid workspaceInstanceId) where T : class;

		ICdsView OpenView(Guid factoryGuid, string instanceData, Guid workspaceInstanceId);

		void CloseView(Guid viewInstanceId);

		void OpenAddDeviceDialog(AddDeviceMode mode);

		void CloseAddDeviceDialog();
	}

	public interface ICdsFrame2 : ICdsFrame
	{
	}

	public interface ICdsFrame3 : ICdsFrame2
	{
		ICdsMainForm MainForm { get; }
	}

	public interface ICdsMainForm
	{
		Task ShowAsync();

		Task ActivateAsync();

		Task BringToFrontAsync();

		Task OpenDevicesViewAsync(params Guid[] guidsToSelect);
	}

	public interface ICdsMainForm1 : ICdsMainForm
	{
	}

	public interface IClosingEventArgs : ICancelDataEventArgs
	{
	}

	public interface IWorkspace
	{
		Guid InstanceGuid { get; }

		Guid RootObjectGuid { get; set; }

		Guid ContentViewGuid { get; }
	}

	public interface ICdsView
	{
	}

	public interface ICdsEditorView : ICdsView
	{
	}

	public interface ICdsEditorPage
	{
	}

	public interface ICdsDeviceEditorFrame : ICdsEditorView
	{
		ICdsEditorPage GetEditorPage(string name);
	}

	public interface IContentViewReference
	{
	}

	public interface IArchiveOptionsView
	{
	}

	public interface IDearchiveOptionsView
	{
	}
}

namespace Zallevia.ElreVia.Contract.Events
{
	public interface IOpeningEditorViewEventArgs
	{
	}
}
