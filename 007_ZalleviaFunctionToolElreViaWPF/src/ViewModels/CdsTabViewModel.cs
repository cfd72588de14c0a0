/*
 * Wraps a CdsView's WinForms inner view in a WindowsFormsHost and exposes it as a tab, taking its
 * title, tooltip, icon and close command from the view. Title and tooltip follow the view's
 * PropertyChanged events and, for editor views, ObjectModified events for the editor's own object
 * and project. The editor selection is saved when the host unloads and restored after refocusing
 * when it loads again. Destroying the hosted control's handle or disposing the control detaches it
 * from the host, and Dispose unhooks the constructor's events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Threading;
using _3S.ElreVia.Core.Objects;
using Zallevia.CustomWindow.TabViewModels;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.ToolSuite.SDK.Drawing;
using Zallevia.Theme.Infrastructure;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

	public class CdsTabViewModel : TabViewModel
	{
		private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Leaves View, Content and the host unset, for derived tabs that supply their own content.
		/// </summary>
		public CdsTabViewModel()
		{
		}

		public CdsTabViewModel(CdsView view)
		{
			View = view;
			Title = View.Caption;
			ToolTip = View.Description;

			View.PropertyChanged += View_PropertyChanged;
			if (view is CdsEditorView)
			{
				APEnvironment.ObjectMgr.ObjectModified += ObjectMgr_ObjectModified;
			}

			Icon = new System.Windows.Controls.Image
			{
				Source = View.GetIcon(false)?.ToImageSource()
			};

			// Same icon as the tab, scaled to 32 by 32 for the taskbar; null when the view has no
			// icon.
			TaskbarImage = View.GetIcon(false)?.ToImageSource()?.Resize(32, 32);

			_windowsFormsHost = new ElreviaViewHost(view.InnerView);
			Content = _windowsFormsHost;

			var child = _windowsFormsHost.Child;
			child.Disposed += Control_Disposed;
			child.HandleDestroyed += Control_HandleDestroyed;

			_windowsFormsHost.Loaded += Content_Loaded;
			_windowsFormsHost.Unloaded += Content_Unloaded;

			CloseItemCommand = new RelayCommand(obj => APEnvironment.Frame.CloseView(View.InnerView));

			// Captures the selection the editor has at creation, so the first load restores it.
			SaveSelection();
		}

		/// <summary>
		/// Detaches the dead control from the host and drops Loaded/Unloaded, so no later load
		/// refocuses it or restores a selection into it; Control_Disposed does the same on
		/// disposal.
		/// </summary>
		private void Control_HandleDestroyed(object sender, EventArgs e)
		{
			((System.Windows.Forms.Control) sender).HandleDestroyed -= Control_HandleDestroyed;
			_windowsFormsHost.Child = null;
			_windowsFormsHost.Loaded -= Content_Loaded;
			_windowsFormsHost.Unloaded -= Content_Unloaded;
		}

		private void Control_Disposed(object sender, EventArgs e)
		{
			((System.Windows.Forms.Control)sender).Disposed -= Control_Disposed;
			_windowsFormsHost.Child = null;
			_windowsFormsHost.Loaded -= Content_Loaded;
			_windowsFormsHost.Unloaded -= Content_Unloaded;
		}

		private void View_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A change to either Caption or Description refreshes Title; only Description updates
			// ToolTip.
			if (e.PropertyName == nameof(View.Caption) || e.PropertyName == nameof(View.Description))
			{
				Title = View.Caption;
			}
			if (e.PropertyName == nameof(View.Description))
			{
				ToolTip = View.Description;
			}
		}

		private void ObjectMgr_ObjectModified(object sender, ObjectModifiedEventArgs e)
		{
			var editor = (View as CdsEditorView).Editor;
			if (e.ObjectGuid == editor.ObjectGuid && e.ProjectHandle == editor.ProjectHandle)
			{
				Title = View.Caption;
				ToolTip = View.Description;
			}
		}

		public CdsView View { get; }
		public ImageSource TaskbarImage { get; }

		/// <summary>
		/// Last saved editor selection as start and length; both stay 0 until a save succeeds.
		/// </summary>
		private long _editorSelectionPosition;
		private int _editorSelectionLength;
		private readonly WindowsFormsHost _windowsFormsHost;

		private void SaveSelection()
		{
			// Nothing is read until the editor control has a window handle, and any exception is
			// swallowed.
			try
			{
				if (View.InnerView is _3S.ElreVia.Core.Views.IEditorView editorView && editorView.Control.IsHandleCreated)
				{
					editorView.GetSelection(out _editorSelectionPosition, out _editorSelectionLength);
				}
			}
			catch
			{
			}
		}
		private void RestoreSelection()
		{
			try
			{
				if (View.InnerView is _3S.ElreVia.Core.Views.IEditorView editorView && editorView.Control.IsHandleCreated)
				{
					editorView.Select(_editorSelectionPosition, _editorSelectionLength);
				}
			}
			catch
			{
			}
		}

		private void Content_Unloaded(object sender, RoutedEventArgs e)
		{
			SaveSelection();
		}

		private void Content_Loaded(object sender, RoutedEventArgs e)
		{
			((FrameworkElement) sender).Focus();

			// Focusing the inner control and restoring the selection are deferred at Input
			// priority rather than run inside Loaded.
			ElreVia.Singleton.InvokeAsync(
				() =>
				{
					View.InnerView?.Control?.Focus();
					RestoreSelection();
				},
				DispatcherPriority.Input);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				var host = (WindowsFormsHost) Content;
				host.Child.DestroyWindow();
				host.Dispose();
				host.Child = null;

				// Mirrors the constructor, which subscribed only for editor views.
				if (View is CdsEditorView)
				{
					APEnvironment.ObjectMgr.ObjectModified -= ObjectMgr_ObjectModified;
				}

				View.PropertyChanged -= View_PropertyChanged;
			}

			base.Dispose(disposing);
		}
	}
}
