/*
 * Builds WPF elements on demand for view GUIDs requested by the host, creating them from the
 * ElreVia workspaces and caching them until their workspace or view goes away. GetViewAsync moves
 * to the WPF dispatcher and calls GetView, which checks the cache and then each workspace for a
 * matching toolbar, content, navigator, standard view or device editor page, wrapping WinForms
 * controls in a WindowsFormsHost. AddView caches each element and subscribes to that workspace's
 * ViewRemoved, and ViewRemoved and WorkspaceDestroyed feed TryRemoveView, which tears the element
 * down. Separately, host dialog events hide or restore main window content, and floating views
 * from the frame are shown in tracked FloatingViewWindow instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Zallevia.ElreVia.Contract.View;
using Zallevia.CustomWindow;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels.Toolbar;
using Zallevia.FunctionTool.ElreViaWPF.Views;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.Shortcuts.Contract;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.WPF.Contract;
using Zallevia.Theme;
using _3S.ElreVia.Core;

namespace Zallevia.FunctionTool.ElreViaWPF
{
	public class ViewProviderService : ManagerBase, IWpfViewProviderService, IDisposable
	{
		private static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Cache of built elements keyed by view GUID; only workspace-bound views are stored here,
		/// so a repeated request returns the same instance.
		/// </summary>
		private readonly Dictionary<Guid, FrameworkElement> _views;
		/// <summary>
		/// Workspaces whose ViewRemoved event is already subscribed, keyed by InstanceGuid, so each
		/// workspace is subscribed at most once.
		/// </summary>
		private readonly Dictionary<Guid, Workspace> _observedWorkspaces;
		/// <summary>
		/// Maps each hosted device editor page control back to its frame, so Control_Disposed can
		/// find the frame to rebuild and RemoveDeviceEditorViews can drop the entries.
		/// </summary>
		private readonly Dictionary<System.Windows.Forms.Control, CdsDeviceEditorFrame> _deviceEditorsByControl;
		private readonly WorkspaceManager _workspaceManager;
		private readonly ViewActivationService _viewActivationService;
		private readonly IHostDialogService2 _hostDialogService;
		private readonly EncryptionManager _encryptionManager;
		/// <summary>
		/// Floating view windows opened by this service; Window_Closed removes them again.
		/// </summary>
		private readonly List<Window> _windows;
		/// <summary>
		/// Becomes true once the engine raises UIReady; until then every returned WorkspaceView
		/// triggers ReportUIReady.
		/// </summary>
		private bool _uiReady;
		public ViewProviderService(ViewActivationService viewActivationService, IHostDialogService2 hostDialogService)
		{
			this._viewActivationService = viewActivationService;
			this._hostDialogService = hostDialogService;
			this._encryptionManager = new EncryptionManager();
			ElreViaService.ElreVia cdsInstance = ElreViaService.ElreVia.Singleton;

			this._views = new Dictionary<Guid, FrameworkElement>();
			this._deviceEditorsByControl = new Dictionary<System.Windows.Forms.Control, CdsDeviceEditorFrame>();
			this._observedWorkspaces = new Dictionary<Guid, Workspace>();
			this._workspaceManager = cdsInstance.WorkspaceManager;
			// Subscribed here rather than in Init, so destroyed workspaces are cleaned up from
			// construction on.
			this._workspaceManager.WorkspaceDestroyed += this._workspaceManager_WorkspaceDestroyed;
			this._windows = new List<Window>();

			this.EnsureDisableConentonDialog();
		}

		private void EnsureDisableConentonDialog()
		{
			this._hostDialogService.DialogOpening += _hostDialogService_DialogOpening;
			this._hostDialogService.DialogClosed += _hostDialogService_DialogClosed;
		}

		private void _hostDialogService_DialogClosed(object sender, EventArgs e)
		{
			var cdsInstance = ElreViaService.ElreVia.Singleton;
			// Every main window except an exact ZalleviaDialogWindow has its hidden-content value
			// cleared, so the property falls back to its style or default value, and its overlay
			// is turned off.
			cdsInstance.Invoke(() =>
			{
				if (System.Windows.Application.Current?.Windows != null)
				{
					foreach (var window in System.Windows.Application.Current.Windows)
					{
						// The exact GetType comparison skips only ZalleviaDialogWindow itself; a
						// class derived from it would still be treated as a main window.
						if (window is ZalleviaMainWindow w && w.GetType() != typeof(ZalleviaDialogWindow))
						{
							w.ClearValue(ZalleviaProperties.HostedContentVisibilityProperty);
							w.ShowFullScreenOverlay = false;
						}
					}
				}
			});
		}

		private void _hostDialogService_DialogOpening(object sender, EventArgs e)
		{
			var cdsInstance = ElreViaService.ElreVia.Singleton;
			cdsInstance.Invoke(() =>
			{
				if (System.Windows.Application.Current?.Windows != null)
				{
					foreach (var window in System.Windows.Application.Current.Windows)
					{
						if (window is ZalleviaMainWindow w && w.GetType() != typeof(ZalleviaDialogWindow))
						{
							// Hidden rather than Collapsed keeps the hosted content's layout space
							// while the dialog is open.
							w.SetValue(ZalleviaProperties.HostedContentVisibilityProperty, Visibility.Hidden);
							w.ShowFullScreenOverlay = true;
						}
					}
				}
			});
		}

		protected override void Init()
		{
			base.Init();
			ElreViaService.ElreVia cds = ElreViaService.ElreVia.Singleton;

			// Set command icons
			SetCommandIcon(cds.CommandManager.GetCommand(TypeGuids.Commands.Build.BuildActiveApplication),
				ElreViaService.Properties.Resources.Build, ElreViaService.Properties.Resources.Build);
			// With onlyIfNotInitialized left at its default of true, these calls only fill icons
			// that are still null, and a command the manager does not return is skipped.
			SetCommandIcon(cds.CommandManager.GetCommand(TypeGuids.Commands.Build.CleanActiveApplication),
				ElreViaService.Properties.Resources.Clean_16x16, ElreViaService.Properties.Resources.Clean_32x32);
			SetCommandIcon(cds.CommandManager.GetCommand(TypeGuids.Commands.Online.CreateBootApplication),
				ElreViaService.Properties.Resources.Download_16x16, ElreViaService.Properties.Resources.Download_32x32);
			SetCommandIcon(cds.CommandManager.GetCommand(TypeGuids.Commands.Debug.ForceValuesActiveApplication),
				ElreViaService.Properties.Resources.Force_all_16, ElreViaService.Properties.Resources.Force_all_32);
			SetCommandIcon(cds.CommandManager.GetCommand(TypeGuids.Commands.Debug.WriteValuesActiveApplication),
				ElreViaService.Properties.Resources.Write_all_16, ElreViaService.Properties.Resources.Write_all_32);
			SetCommandIcon(cds.CommandManager.GetCommand(TypeGuids.Commands.Debug.UnforceValuesActiveApplication),
				ElreViaService.Properties.Resources.Unforce_all_16, ElreViaService.Properties.Resources.Unforce_all_32);

			cds.Frame.FloatingViewOpened += this.Frame_FloatingViewOpened;
			cds.Frame.FloatingViewClosed += this.Frame_FloatingViewClosed;
			// OnUIReady unsubscribes itself, so the flag is set only on the first UIReady.
			APEnvironment.Engine.UIReady += this.OnUIReady;
		}

		private void OnUIReady()
		{
			APEnvironment.Engine.UIReady -= this.OnUIReady;
			this._uiReady = true;
		}

		private void Frame_FloatingViewClosed(object sender, CdsView view)
		{
			// The window is found by comparing its view model's View with the closed view; closing
			// it leads to Window_Closed.
			this._windows.OfType<FloatingViewWindow>()
				.FirstOrDefault(w => ((CdsViewModel)w.DataContext).View == view)
				?.Close();
		}

		private void Frame_FloatingViewOpened(object sender, CdsView view)
		{
			var window = this._windows.OfType<FloatingViewWindow>()
				.FirstOrDefault(w => ((CdsViewModel)w.DataContext).View == view);

			// An existing window for the same view is reused, so opening again only shows and
			// activates it.
			if (window == null)
			{
				window = new FloatingViewWindow()
				{
					DataContext = new CdsViewModel(view)
				};
				this._windows.Add(window);

				var helper = new WindowInteropHelper(window);
				// Owning the window by the WinForms main window handle keeps it above that window;
				// without a WinForms application the owner is IntPtr.Zero.
				helper.Owner = ElreViaService.ElreVia.Singleton.WinFormApplication?.Handle ?? IntPtr.Zero;
				window.Closed += this.Window_Closed;
			}

			window.Show();
			window.Activate();
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			var w = (FloatingViewWindow)sender;
			var cdsViewModel = (CdsViewModel)w.DataContext;

			// After unhooking and forgetting the window, the frame is told to close the inner view
			// so the frame matches a window the user closed.
			w.Closed -= this.Window_Closed;
			this._windows.Remove(w);
			ElreViaService.ElreVia.Singleton.Frame.CloseView(cdsViewModel.View.InnerView);
		}

		private static void SetCommandIcon(ElreViaService.Commands.CdsCommand command,
			System.Drawing.Icon smallIcon, System.Drawing.Icon largeIcon,
			bool onlyIfNotInitialized = true)
		{
			if (command == null) return;

			// Example: with onlyIfNotInitialized true and a SmallIcon already set, the existing
			// icon stays; with false it is overwritten.
			if (command.SmallIcon == null || !onlyIfNotInitialized)
				command.SmallIcon = smallIcon;

			if (command.LargeIcon == null || !onlyIfNotInitialized)
				command.LargeIcon = largeIcon;
		}

		#region IDisposable Support

		public void Dispose()
		{
		}

		#endregion

		#region IWpfViewProviderService Support

		public Task<FrameworkElement> GetViewAsync(Guid guid, uint backgroundColor)
		{
			_logger.Info(() => $"ViewProviderService.GetViewAsync({guid}, {backgroundColor})");

			// The returned task completes with the element, or with null when GetView finds no
			// match.
			return Application.Current.Dispatcher.InvokeAsync(() =>
			{
				var view = this.GetView(guid);

				// when the workspace view is returned the host is ready for UIReady, report ready if this hasn't already happened
				if (view is WorkspaceView && !this._uiReady)
					APEnvironment.Engine.ReportUIReady();

				return view;
			}).Task;
		}

		public Task SuspendViewAsync(Guid guid)
		{
			// Suspend and resume do nothing and report completion at once.
			return Task.CompletedTask;
		}

		public Task ResumeViewAsync(Guid guid)
		{
			return Task.CompletedTask;
		}

		public Task DisposeViewAsync(Guid guid)
		{
			// Removal goes through the singleton's InvokeAsync and only affects cached views;
			// unknown GUIDs are ignored.
			return ElreViaService.ElreVia.Singleton.InvokeAsync(() => this.TryRemoveView(guid));
		}

		#endregion
		private FrameworkElement GetView(Guid guid)
		{
			// A cache hit returns the element built earlier, so the host gets the same instance
			// for the same GUID.
			if (this._views.TryGetValue(guid, out var frameworkElement))
			{
				_logger.Debug(() => $"Returning existing view {guid}");
				return frameworkElement;
			}

			// Sources are checked per workspace in the order toolbar, content, navigator, standard
			// view, then device editor pages; the first match wins.
			foreach (var workspace in this._workspaceManager.Workspaces)
			{
				if (workspace.ToolbarViewGuid == guid)
				{
					var viewModel = new ToolbarViewModel(workspace);
					var view = new ToolbarView { DataContext = viewModel };
					this.AddView(guid, view, workspace);
					_logger.Debug(() => "ViewProviderService: Created new ToolbarView");
					return view;
				}

				if (workspace.ContentViewGuid == guid)
				{
					var viewModel = new WorkSpaceViewModel(workspace, this._viewActivationService);
					var view = new WorkspaceView { DataContext = viewModel };
					// This focus handler is removed again in TryRemoveView when the workspace view
					// is dropped.
					view.NavigatorControl.GotKeyboardFocus += viewModel.Navigator.GotKeyboardFocus;
					this.AddView(guid, view, workspace);
					_logger.Debug(() => "ViewProviderService: Created new WorkSpaceView");
					return view;
				}

				if (workspace.NavigatorViewGuid == guid)
				{
					var viewModel = new NavigatorViewModel(workspace);
					var view = new NavigatorView { DataContext = viewModel };
					this.AddView(guid, view, workspace);
					_logger.Debug(() => "ViewProviderService: Created new NavigatorView");
					return view;
				}

				CdsView standardView = workspace.Views.FirstOrDefault(view => view.ContentViewGuid == guid);
				if (standardView != null)
				{
					// The WinForms handle is created before the control is placed in a
					// WindowsFormsHost.
					if (!standardView.Control.IsHandleCreated)
						standardView.Control.CreateControl();

					// Inherit makes the container follow its parent's scaling mode rather than
					// scaling by its own.
					if (standardView.Control is System.Windows.Forms.ContainerControl cc)
						cc.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;

					var view = this.AddView(guid, standardView.Control, workspace);
					_logger.Debug(() => $"ViewProviderService: Created new StandardView '{standardView.Description}'");
					return view;
				}

				foreach (CdsDeviceEditorFrame deviceEditorFrame in workspace.Views.OfType<CdsDeviceEditorFrame>())
				{
					var page = deviceEditorFrame.BaseDeviceEditors.SelectMany(baseDeviceEditor => baseDeviceEditor.Pages)
							.FirstOrDefault(p => p.ContentViewGuid == guid);
					if (page != null)
					{
						var innerPageControl = page.InnerPage.Control;
						if (!innerPageControl.IsHandleCreated)
							innerPageControl.CreateControl();

						if (innerPageControl is System.Windows.Forms.ContainerControl cc)
							cc.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;

						// The mapping lets Control_Disposed find this frame when the page control
						// is disposed.
						this._deviceEditorsByControl.Add(innerPageControl, deviceEditorFrame);
						innerPageControl.Disposed += Control_Disposed;
						var result = this.AddView(guid, innerPageControl, workspace);
						_logger.Debug(() => $"ViewProviderService: Created new device editor page '{page.PageName}'");
						return result;
					}
				}
			}

			// Archive, dearchive and decryption views are built fresh on each call and are not
			// cached or tied to a workspace; archive and dearchive share ArchiveOptionsView with
			// different view models.
			if (guid == ElreViaService.ElreVia.Singleton.ArchiveService.ArchiveOptionsView.ContentViewGuid)
			{
				ArchiveOptionsViewModel viewModel =
					new ArchiveOptionsViewModel(ElreViaService.ElreVia.Singleton.ArchiveService.ArchiveOptionsView);

				return new Views.ArchiveOptionsView { DataContext = viewModel };
			}

			if (guid == ElreViaService.ElreVia.Singleton.ArchiveService.DearchiveOptionsView.ContentViewGuid)
			{
				DearchiveOptionsViewModel viewModel =
					new DearchiveOptionsViewModel(ElreViaService.ElreVia.Singleton.ArchiveService
						.DearchiveOptionsView);

				return new Views.ArchiveOptionsView { DataContext = viewModel };
			}

			if (guid == ProjectDecryptionView.ViewGuid)
			{
				var view = new ProjectDecryptionView
				{
					DataContext = this._encryptionManager.ProjectDecryptionViewModel
				};
				return view;
			}

			return null;
		}

		private void Control_Disposed(object sender, EventArgs e)
		{
			var control = (System.Windows.Forms.Control)sender;
			// The handler detaches first; if the control was already dropped from the map, for
			// example by RemoveDeviceEditorViews, nothing more happens.
			control.Disposed -= this.Control_Disposed;
			if (!this._deviceEditorsByControl.TryGetValue(control, out var deviceEditorFrame))
				return;
			this._deviceEditorsByControl.Remove(control);
			var page = deviceEditorFrame.BaseDeviceEditors.SelectMany(baseDeviceEditor => baseDeviceEditor.Pages)
								.FirstOrDefault(p => p.InnerPage.Control == control);
			if (page != null)
			{
				// The rebuild is deferred through InvokeAsync; it looks up the page with the same
				// PageIdentifier and swaps the new control into the existing WindowsFormsHost, so
				// the cached element stays the same.
				ElreViaService.ElreVia.Singleton.InvokeAsync(() =>
				{
					deviceEditorFrame.RebuildBaseDeviceEditors(); // assure page is still referenced by deviceEditorFrame
					var newPage = deviceEditorFrame.BaseDeviceEditors.Select(baseDeviceEditor => baseDeviceEditor.Pages.FirstOrDefault(p => p.PageIdentifier == page.PageIdentifier)).FirstOrDefault(p => p != null);
					if (newPage != null && _views.TryGetValue(page.ContentViewGuid, out FrameworkElement element))
					{
						var host = (WindowsFormsHost)element;
						var innerPageControl = newPage.InnerPage.Control;
						if (!innerPageControl.IsHandleCreated)
							innerPageControl.CreateControl();

						this._deviceEditorsByControl.Add(innerPageControl, deviceEditorFrame);
						innerPageControl.Disposed += Control_Disposed;
						host.Child = innerPageControl;
					}
				});
			}
		}

		private void _workspaceManager_WorkspaceDestroyed(object sender, Guid e)
		{
			// Only workspaces that contributed a cached view are observed, so others are ignored.
			if (!this._observedWorkspaces.TryGetValue(e, out Workspace workspace))
				return;

			_logger.Debug(() => $"ViewProviderService: Workspace '{workspace.InstanceGuid}' destroyed!");

			// Unhooking first stops ViewRemoved from reaching this service during the teardown
			// below.
			workspace.ViewRemoved -= this.Workspace_ViewRemoved;

			this.TryRemoveView(workspace.ContentViewGuid);
			this.TryRemoveView(workspace.NavigatorViewGuid);
			this.TryRemoveView(workspace.ToolbarViewGuid);

			// ToArray takes a snapshot of the views before removing anything.
			foreach (CdsView view in workspace.Views.ToArray())
			{
				this.TryRemoveView(view.ContentViewGuid);
				this.RemoveDeviceEditorViews(view);
			}

			// Dropping the entry lets ObserveWorkspace subscribe again if a workspace with the
			// same GUID later supplies views.
			this._observedWorkspaces.Remove(e);
		}

		private void Workspace_ViewRemoved(object sender, CdsView view)
		{
			this.TryRemoveView(view.ContentViewGuid);
			this.RemoveDeviceEditorViews(view);
		}

		private void RemoveDeviceEditorViews(CdsView view)
		{
			if (view is CdsDeviceEditorFrame deviceEditorFrame)
			{
				// ToArray snapshots the map, so entries can be removed while iterating.
				foreach (var deviceEditorByControl in this._deviceEditorsByControl.ToArray()
					.Where(deviceEditorByControl => deviceEditorByControl.Value == deviceEditorFrame))
				{
					this._deviceEditorsByControl.Remove(deviceEditorByControl.Key);
				}

				// Each page GUID of the frame is removed; pages that were never hosted are ignored
				// by TryRemoveView.
				foreach (var cdsEditorPage in deviceEditorFrame.BaseDeviceEditors.SelectMany(editor => editor.Pages))
				{
					this.TryRemoveView(cdsEditorPage.ContentViewGuid);
				}
			}
		}

		private FrameworkElement AddView(Guid viewGuid, System.Windows.Forms.Control control, Workspace workspace)
		{
			// WinForms controls are wrapped so they can be returned as a FrameworkElement.
			var host = new WindowsFormsHost { Child = control };
			this.AddView(viewGuid, host, workspace);
			return host;
		}

		private void AddView(Guid viewGuid, FrameworkElement frameworkElement, Workspace workspace)
		{
			// Dictionary.Add throws on a duplicate GUID, so this is only reached after GetView's
			// cache lookup missed.
			this._views.Add(viewGuid, frameworkElement);
			this.ObserveWorkspace(workspace);
			_logger.Debug(() => $"ViewProviderService: Added view '{viewGuid}'");
		}

		private void TryRemoveView(Guid viewGuid)
		{
			if (this._views.TryGetValue(viewGuid, out FrameworkElement frameworkElement))
			{
				if (frameworkElement is WindowsFormsHost host)
				{
					// The child's window is destroyed and the host disposed, then the child is
					// detached from the host.
					host.Child.DestroyWindow();
					host.Dispose();
					host.Child = null;
				}

				// Undoes the GotKeyboardFocus subscription made when the WorkspaceView was
				// created.
				if (frameworkElement is WorkspaceView view)
					view.NavigatorControl.GotKeyboardFocus -= ((WorkSpaceViewModel)view.DataContext).Navigator.GotKeyboardFocus;

				this._views.Remove(viewGuid);
				_logger.Debug(() => $"ViewProviderService: Removed view '{viewGuid}'.");
			}
		}

		private void ObserveWorkspace(Workspace workspace)
		{
			// Each workspace is subscribed once; later views from the same workspace skip this
			// step.
			if (this._observedWorkspaces.ContainsKey(workspace.InstanceGuid))
				return;

			_logger.Debug(() => $"ViewProviderService: Observing workspace '{workspace.InstanceGuid}'.");

			this._observedWorkspaces.Add(workspace.InstanceGuid, workspace);
			workspace.ViewRemoved += this.Workspace_ViewRemoved;
		}
	}
}
