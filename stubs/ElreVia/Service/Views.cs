// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Views): the frame, views and their events that 006 calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Core.Views
{
	public enum ViewVisibility
	{
		Visible,
	}

	public enum OpenViewReason
	{
	}

	public delegate bool ContextMenuFilterCallback(Guid commandGuid);

	public class ViewEventArgs : EventArgs
	{
		public ViewEventArgs(IView view)
		{
			View = view;
		}

		public IView View { get; }
	}

	public class OpenViewEventArgs : ViewEventArgs
	{
		public OpenViewEventArgs(IView view, OpenViewReason reason)
			: base(view)
		{
			Reason = reason;
		}

		public OpenViewReason Reason { get; }
	}

	public class ViewCancelEventArgs : CancelEventArgs
	{
		public ViewCancelEventArgs(IView view)
		{
			View = view;
		}

		public IView View { get; }
	}

	public class ModalViewCancelEventArgs : CancelEventArgs
	{
		public ModalViewCancelEventArgs(IModalEditorView view)
		{
			View = view;
		}

		public IModalEditorView View { get; }
	}

	public delegate void ViewEventHandler(object sender, ViewEventArgs e);

	public delegate void ViewCancelEventHandler(object sender, ViewCancelEventArgs e);

	public delegate void ModalViewCancelEventHandler(object sender, ModalViewCancelEventArgs e);

	public interface IView
	{
		Control Control { get; }

		Control[] Panes { get; }

		string Caption { get; }

		string Description { get; }

		Icon SmallIcon { get; }

		Icon LargeIcon { get; }

		bool CanExecuteStandardCommand(Guid commandGuid);

		void ExecuteStandardCommand(Guid commandGuid);
	}

	public partial interface IEditorView : IView
	{
		_3S.ElreVia.Core.Objects.IEditor Editor { get; }
	}

	public interface IViewInfo
	{
	}

	public interface IModalEditorView
	{
		IEditor Editor { get; }

		Form Form { get; }
	}

	public interface IViewFactory
	{
		IView Create();
	}

	public interface IEditorViewFactory
	{
		bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes);
	}

	public interface IModalEditorViewFactory : IEditorViewFactory
	{
		IModalEditorView Create();
	}

	public interface IModelessEditorViewFactory : IEditorViewFactory
	{
		IEditorView Create();
	}

	public interface IExternalEditorViewFactory : IEditorViewFactory
	{
		void Create(IMetaObjectStub metaObject);
	}

	public interface IPropertiesEditorViewFactory : IEditorViewFactory
	{
	}

	public interface IViewFactoryManager
	{
		Guid[] EditorViewFactories { get; }

		void AddViewFactory(Guid factoryGuid, IViewFactory factory);

		IViewFactory GetViewFactory(Guid factoryGuid);

		IEditorViewFactory GetEditorViewFactory(Guid factoryGuid);

		Guid GetDefaultEditorViewFactory(Type objectType, Type[] embeddedObjectTypes);
	}

	public interface ICustomizedEditorViewFactorySelector
	{
		void EditEditorViewFactoryList(IList<Guid> editorViewFactories, Type objectType, Type[] embeddedObjectTypes);
	}

	public interface INotifyOnVisibilityChanged
	{
		void EnableVisibilityChangeNotification();

		void OnVisibilityChanged(bool visible);
	}

	public partial interface IFrameConfiguration
	{
		IShortcutConfiguration LoadShortcutConfiguration(string profileName, string user);
	}

	public partial interface IMenuConfiguration
	{
	}

	public interface IShortcutConfiguration
	{
		IEnumerable<Guid> CommandGuids { get; }

		Shortcut[] GetShortcuts(Guid commandGuid);
	}

	public interface IPerspectiveManager
	{
	}

	public partial interface IWinFormWrapper : IWin32Window
	{
	}

	public interface IWinFormWrapperProxy
	{
		IWinFormWrapper FrameForm { get; }
	}

	public interface ISuppressStandardControlHandling
	{
		bool HandleStandardCommandByView(Guid commandGuid);
	}

	public interface ISuppressStandardControlHandling2 : ISuppressStandardControlHandling
	{
		bool HandleContextMenuKeysByView { get; }
	}

	public partial interface IFrame
	{
		void CloseView(IView view);
	}

	public interface IFrame9 : IFrame
	{
		event EventHandler ActiveViewChanged;

		event EventHandler WindowLayoutResetting;

		event ViewCancelEventHandler ViewOpening;

		IFrameConfiguration Configuration { get; }

		IViewFactoryManager ViewFactoryManager { get; }

		IPerspectiveManager PerspectiveMgr { get; }

		object MessageService { get; }

		Form Form { get; }

		Icon GetCommonIcon(string iconName);

		Image GetComplexIconForObject(IMetaObjectStub metaObject, bool largeIcon);

		Icon GetIconForObject(IMetaObjectStub metaObject, bool largeIcon);

		IView OpenView(Guid factoryGuid);

		IEditorView[] GetEditorViews(int projectHandle, Guid objectGuid);

		IEditorView[] GetEditorViews(IMetaObjectStub metaObject);

		Guid SelectEditorViewFactory(IMetaObjectStub metaObject);

		void ResetWindowLayout();

		void RaiseActiveViewChanged();
	}

	public interface ICommandMenuItem
	{
		Guid CommandGuid { get; }
	}

	public interface ICommandToolbarItem
	{
		Guid CommandGuid { get; }
	}

	public partial interface IPopupMenuItem
	{
	}
}
