/*
 * Wraps an inner host frame, which the constructor creates through the component manager, and
 * exposes it through the ICdsFrame contracts; most calls check UI access and then go straight to
 * that inner frame. Views and editor views live as wrapper objects inside the workspace manager's
 * workspaces, and opening, activating and closing them goes through those workspaces, except views
 * from the Store factory guid, which are kept in a separate floating list. The inner frame's own
 * ViewOpening event is intercepted to cancel the start page and to close wrappers that wrap the
 * same editor view. While the frame notifies the main form wrapper of its own view events, a
 * shared flag makes that handler ignore re-entrant inner events; the frame then raises its own
 * weakly held events. It also tracks the focused window and control, defers context menus to the
 * right-button release seen by a thread message filter, hands out progress callbacks, and picks
 * which window handle to expose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.POUEditor;
using _3S.ElreVia.PInvoke;
using _3S.ElreVia.Utilities;
using Zallevia.ElreVia.Contract.Events;
using Zallevia.Common.Contract;
using Zallevia.ToolSuite.SDK;
using MethodInfo = System.Reflection.MethodInfo;
using ICdsWinFormWrapper = Zallevia.ElreVia.Contract.View.ICdsWinFormWrapper;
using ICdsDeviceEditorFrame = Zallevia.ElreVia.Contract.View.ICdsDeviceEditorFrame;
using ICdsFrame2 = Zallevia.ElreVia.Contract.View.ICdsFrame2;
using ICdsFrame3 = Zallevia.ElreVia.Contract.View.ICdsFrame3;
using ICdsView = Zallevia.ElreVia.Contract.View.ICdsView;
using ICdsEditorView = Zallevia.ElreVia.Contract.View.ICdsEditorView;
using ICdsEditorPage = Zallevia.ElreVia.Contract.View.ICdsEditorPage;
using ICdsFrame = Zallevia.ElreVia.Contract.View.ICdsFrame;
using ViewFactory = Zallevia.FunctionTool.ElreViaService.View.ViewFactory;
using IViewFactoryManager = _3S.ElreVia.Core.Views.IViewFactoryManager;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.Hook;
using Zallevia.FunctionTool.ElreViaService.Patch;
using Zallevia.FunctionTool.ElreViaService.Properties;
using Zallevia.FunctionTool.ElreViaService.View;
using System.Windows.Interop;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.View;
using ComponentDispatcher = System.Windows.Interop.ComponentDispatcher;
using System.Collections;
using System.Windows.Threading;
using static Zallevia.FunctionTool.ElreViaService.ElreVia;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Implements the frame contracts and the window wrapper contract together, so one instance
    /// acts both as the frame and, through Handle, as an owner window for other windows.
    /// </summary>
    public class Frame : ICdsFrame3, ICdsFrame2, ICdsFrame, IWinFormWrapper, System.Windows.Forms.IWin32Window
    {
        #region ICdsFrame

        /// <summary>
        /// Each icon lookup first checks UI access and then delegates unchanged to the inner frame;
        /// the other pass-through members in this region follow the same pattern.
        /// </summary>
        public Icon GetCommonIcon(string stIconName)
        {
            Singleton.VerifyUIAccess();

            return InnerFrame.GetCommonIcon(stIconName);
        }

        public Image GetComplexIconForObject(IMetaObjectStub mos, bool bLargeIcon)
        {
            Singleton.VerifyUIAccess();

            return InnerFrame.GetComplexIconForObject(mos, bLargeIcon);
        }

        public Icon GetIconForObject(IMetaObjectStub mos, bool bLargeIcon)
        {
            Singleton.VerifyUIAccess();

            return InnerFrame.GetIconForObject(mos, bLargeIcon);
        }

        public IFrameConfiguration Configuration => InnerFrame.Configuration;

        public IViewFactoryManager ViewFactoryManager => InnerFrame.ViewFactoryManager;

        public IPerspectiveManager PerspectiveMgr => InnerFrame.PerspectiveMgr;

        /// <summary>
        /// Subscriptions are attached directly to the inner frame's event, so this class never
        /// stores these handlers and the inner frame decides when they run and what sender they
        /// get.
        /// </summary>
        public event EventHandler WindowLayoutResetting
        {
            add => InnerFrame.WindowLayoutResetting += value;
            remove => InnerFrame.WindowLayoutResetting -= value;
        }
        // ReSharper disable once InconsistentNaming
        private const uint WM_LBUTTONDOWN = 0x0201;

        // ReSharper disable once InconsistentNaming
        private const uint WM_LBUTTONUP = 0x0202;

        // ReSharper disable once InconsistentNaming
        private const uint WM_RBUTTONDOWN = 0x0204;

        // ReSharper disable once InconsistentNaming
        private const uint WM_RBUTTONUP = 0x0205;

        // ReSharper disable once InconsistentNaming
        private const uint WM_MBUTTONDOWN = 0x0207;

        // ReSharper disable once InconsistentNaming
        private const uint WM_MBUTTONUP = 0x0208;

        /// <summary>
        /// Holds a menu built while the right mouse button was still down, together with the
        /// control it belongs to; OnFilterMessage shows it on the matching button release and then
        /// resets both parts to null.
        /// </summary>
        private (ContextMenuStrip contextMenuStrip, Control sourceControl) _preparedContextMenuInfo;

        /// <summary>
        /// The menu that is currently open, set in its Opened handler and cleared in its Closed
        /// handler; CloseContextMenu uses it to close the previous menu before another one is
        /// shown.
        /// </summary>
        private ContextMenuStrip _contextMenu;

        /// <summary>
        /// Registered in the constructor as a thread message filter, so it sees the messages pumped
        /// on this thread before they are dispatched. Only a right-button release with a prepared
        /// menu pending is acted on, and every other message passes through unchanged.
        /// </summary>
        private void OnFilterMessage(ref System.Windows.Interop.MSG msg, ref bool handled)
        {
            if (msg.message == WM_RBUTTONUP)
            {
                if (_preparedContextMenuInfo.contextMenuStrip != null || _preparedContextMenuInfo.sourceControl != null)
                {
                    Control control = _preparedContextMenuInfo.sourceControl;

                    // The position comes from lParam, with the low 16 bits as x and the higher
                    // bits as y, in client coordinates of the receiving window. For lParam
                    // 0x00C80064 this gives x 100 and y 200.
                    MouseEventArgs e = new MouseEventArgs(
                        MouseButtons.Right,
                        1,
                        (int)(msg.lParam.ToInt64() & 0xffff),
                        (int)(msg.lParam.ToInt64() >> 16),
                        0);

                    try
                    {
                        // The menu is shown only when the release arrives at the control that
                        // asked for it; a release on any other window just drops the prepared menu
                        // below. Reading Handle of a disposed control can throw
                        // ObjectDisposedException, which leads to the fallback in the catch block.
                        bool isSourceControlMessage = msg.hwnd == _preparedContextMenuInfo.sourceControl.Handle;
                        if (isSourceControlMessage)
                        {
                            // The source control gives up mouse capture before the menu opens, so
                            // the control no longer holds the mouse while the menu is shown.
                            control.Capture = false;

                            DisplayContextMenu(_preparedContextMenuInfo.contextMenuStrip, control, e.Location);
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                        try
                        {
                            // With the source control gone, the control owning the window that
                            // received the release is used instead; any failure in this fallback
                            // is swallowed so the message filter does not throw.
                            control = Control.FromHandle(msg.hwnd);
                            if (control != null)
                            {
                                control.Capture = false;

                                DisplayContextMenu(_preparedContextMenuInfo.contextMenuStrip, control, e.Location);
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Cleared whenever a prepared menu was pending, so each prepared menu is shown
                    // at most once; handled stays false so the release is still dispatched
                    // normally afterwards.
                    _preparedContextMenuInfo = (null, null);

                    handled = false;
                }
            }
        }

        /// <summary>
        /// Builds a menu from the command guids through the main form wrapper. Returns true when
        /// there is no control or building the menu throws, and false in all other cases, including
        /// an empty menu that is never shown. While the right button is still held the menu is only
        /// stored and OnFilterMessage shows it on release; otherwise it is shown at once at
        /// clientPos.
        /// </summary>
        public bool DisplayContextMenu(Guid      defaultCommandGuid,
                                       Guid[]    additionalCommandGuids,
                                       ContextMenuFilterCallback filterCallback,
                                       Control   control,
                                       Point     clientPos)
        {
            Singleton.VerifyUIAccess();

            if (control == null)
            {
                return true;
            }

            _logger.Debug(() => $"DisplayContextMenu({control.GetType().Name})");

            // The active workspace is brought up to date before the menu is built, so the menu
            // reflects the current active workspace.
            Singleton.WorkspaceManager.UpdateActiveWorkspace();

            ContextMenuStrip contextMenuStrip = null;
            try
            {
                contextMenuStrip = _mainFormWrapper.CreateContextMenu(defaultCommandGuid,
                    additionalCommandGuids, filterCallback);
            }
            catch
            {
                return true;
            }

            if (contextMenuStrip == null || contextMenuStrip.Items.Count == 0)
            {
                return false;
            }

            // Control.MouseButtons reports the buttons held right now; when the right button is
            // down the menu is deferred, so it opens on the release that the filter catches for
            // this same control.
            if ((Control.MouseButtons & MouseButtons.Right) != 0)
            {
                _preparedContextMenuInfo = (contextMenuStrip, control);
            }
            else
            {
                DisplayContextMenu(contextMenuStrip, control, clientPos);
            }

            return false;
        }

        /// <summary>
        /// Any open menu is closed first, so at most one menu tracked in _contextMenu is open. The
        /// Opened handler is added for each show and removed again after the first opening, so
        /// handlers do not pile up across shows.
        /// </summary>
        private void DisplayContextMenu(ContextMenuStrip contextMenu, Control control, Point clientPos)
        {
            Singleton.VerifyUIAccess();

            CloseContextMenu();
            contextMenu.Opened += OnContextMenuOpened;
            contextMenu.Show(control, clientPos, ToolStripDropDownDirection.Default);
        }

        public void CloseContextMenu()
        {
            Singleton.VerifyUIAccess();

            _contextMenu?.Close();
        }

        /// <summary>
        /// Takes over the opened menu: gives it focus and swaps the one-shot Opened handler for
        /// Closed and LostFocus handlers, so losing focus closes the menu and closing unhooks both
        /// handlers.
        /// </summary>
        private void OnContextMenuOpened(object sender, EventArgs e)
        {
            _contextMenu = (ContextMenuStrip) sender;
            _contextMenu.Focus();
            _contextMenu.Opened -= OnContextMenuOpened;
            _contextMenu.Closed += OnContextMenuClosed;
            _contextMenu.LostFocus += OnContextMenuLostFocus;
        }

        private void OnContextMenuLostFocus(object sender, EventArgs e)
        {
            CloseContextMenu();
        }

        /// <summary>
        /// Focus returns to the control the menu was shown for, and the field is cleared so
        /// CloseContextMenu does nothing until the next menu opens.
        /// </summary>
        private void OnContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _contextMenu.Closed -= OnContextMenuClosed;
            _contextMenu.LostFocus -= OnContextMenuLostFocus;
            _contextMenu.SourceControl.Focus();
            _contextMenu = null;
        }

        public void ResetWindowLayout()
        {
            Singleton.VerifyUIAccess();

            InnerFrame.ResetWindowLayout();
        }

        public Guid SelectEditorViewFactory(IMetaObjectStub mos)
        {
            Singleton.VerifyUIAccess();

            return InnerFrame.SelectEditorViewFactory(mos);
        }

        #endregion

        #region ICdsFrame2

        private MessageService _messageService;

        /// <summary>
        /// Created on first access around the inner frame's message service; the as-cast passes
        /// null when the inner service does not implement IMessageService6.
        /// </summary>
        public MessageService MessageService =>
            _messageService ?? (_messageService = new MessageService(InnerFrame.MessageService as IMessageService6));

        /// <summary>
        /// Raised before an editor view opens. OpenEditorView stops when a handler sets Canceled,
        /// while the copy raised from the inner frame's ViewOpening handler does not check its
        /// args.
        /// </summary>
        public IEventSource<ICdsFrame2, IOpeningEditorViewEventArgs> OpeningEditorView => _openingEditorView;

        #region Fields

        private readonly Zallevia.FunctionTool.ElreViaService.View.ViewFactoryManager _viewFactoryManager;
        /// <summary>
        /// The value the ActiveView getter computed last time, kept only so the next read can tell
        /// whether the active view changed.
        /// </summary>
        private IView _activeView;
        private readonly WorkspaceManager _workspaceManager;
        private static readonly Log _logger = new Log(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Factory guid under which the constructor registers a factory for TestControl views.
        /// </summary>
        private static readonly Guid _testControlView = new Guid("{01434EC5-6B31-48F1-A99A-17839E4B1943}");
        private readonly ShortcutManager _shortcutManager;
        private readonly IMenuConfiguration _menuConfiguration;
        private readonly MainFormWrapper _mainFormWrapper;
        /// <summary>
        /// Control and window handles from the previous GetFocusedControl call; comparing against
        /// them decides whether the focus events fire.
        /// </summary>
        private nint _lastFocusedControlHandle;
        private nint _lastFocusedWindowHandle;

        private readonly EventSource<ICdsFrame2, IOpeningEditorViewEventArgs> _openingEditorView;
        // Some events of inner frame expose internal data or can be canceled.
        // This behavior would not be very customer-friendly.
        // Instead we raise our wrappers of those events that suppress the awkward behavior.
        private bool _ignoreInnerViewEvents;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Order matters here: plug-in selectors are collected first, the inner frame must exist
        /// before the wrappers, the view factory manager and the shortcut and menu configurations
        /// are built from it, and the message filter is attached last. The configurations are
        /// loaded with no project and for the current Windows user name.
        /// </summary>
        public Frame()
        {
            _openingEditorView = new EventSource<ICdsFrame2, IOpeningEditorViewEventArgs>();
            _workspaceManager = Singleton.WorkspaceManager;
            InitializeCustomizedEditorViewFactorySelectorList();

            // The inner frame is created by type guid and, being a get-only property, is set only
            // here; every pass-through member relies on it.
            InnerFrame = ComponentManager.Singleton.CreateInstance<IFrame9>(TypeGuids.DefaultFrame);

            _mainFormWrapper = new MainFormWrapper(InnerFrame);
            // The main form wrapper is created only when the inner frame is itself a Form;
            // otherwise _mainForm stays null.
            if (InnerFrame is Form form)
            {
                _mainForm = new CdsMainForm(form, InnerFrame);
            }

            // Catches views that the inner frame opens by itself; see InnerFrame_ViewOpening for
            // how they are filtered and mirrored.
            InnerFrame.ViewOpening += InnerFrame_ViewOpening;

            _viewFactoryManager =
                new Zallevia.FunctionTool.ElreViaService.View.ViewFactoryManager(InnerFrame.ViewFactoryManager);

            _shortcutManager = new Zallevia.FunctionTool.ElreViaService.Commands.ShortcutManager(InnerFrame.Configuration.LoadShortcutConfiguration(
                                                null /*project is unknown at this time*/, Environment.UserName));
            _shortcutManager.Triggered += OnShortcutTriggered;

            _menuConfiguration = InnerFrame.Configuration.LoadMenuConfiguration(
                null /*project is unknown at this time*/, Environment.UserName);

            _viewFactoryManager.AddFactory(_testControlView,
                new ViewFactory(() => new TestControl { SmallIcon = Resources.ElreVia, LargeIcon = Resources.ElreVia }));

            // UIHelper gets its focused-element list from GetFocusedControls, with the call routed
            // through Singleton.Invoke like the other UI queries here.
            UIHelper.SetFocusedUiElementOverride(() => Singleton.Invoke<IEnumerable<Control>>(GetFocusedControls));

            if (_logger.IsDebugEnabled)
            {
                // Attached only when debug logging is enabled; it logs the whole parent chain of
                // the focused control, innermost control first.
                FocusedControlChanged += (sender, args) => _logger.Debug($"Focused controls: " + string.Join(", ", GetFocusedControls().Select(c => c.GetType().Name)));
            }

            // Hooks the right-button handling into the thread's message loop; it must be attached
            // for deferred context menus to appear at all.
            ComponentDispatcher.ThreadFilterMessage += OnFilterMessage;   
        }
        #endregion
        internal IFrame9 InnerFrame { get; }
        #endregion

        #region Public functions
        #region Public function CdsWinFormApplication

        public ShortcutManager ShortcutManager => _shortcutManager;

        /// <summary>
        /// Runs for each view the inner frame opens. A view whose type is named StartPageView is
        /// cancelled outright. While this frame is itself notifying the main form wrapper the flag
        /// turns this into a no-op; otherwise, for editor views, OpeningEditorView is raised with
        /// an empty workspace guid and any wrapper that already wraps the same inner editor view is
        /// closed silently.
        /// </summary>
        private void InnerFrame_ViewOpening(object sender, ViewCancelEventArgs e)
        {
            if (e.View.GetType().Name.Equals("StartPageView", StringComparison.CurrentCultureIgnoreCase))
            {
                e.Cancel = true;
                return;
            }
            if (_ignoreInnerViewEvents || !(e.View is IEditorView innerEditorView))
            {
                return;
            }

            _openingEditorView.Invoke(this,
                () => new OpeningEditorViewEventArgs(Guid.Empty, innerEditorView.Editor.ObjectGuid));

            // Silently close all outer editor views closing an inner one originally opened by ComponentManager
            foreach (var outerEditorView in _workspaceManager.GetAllViews<CdsEditorView>().Where(v => v.InnerView.Equals(innerEditorView)).ToArray())
            {
                // ToArray took a snapshot of the matches first, so closing a wrapper, which can
                // change a workspace's view list, does not disturb the enumeration.
                outerEditorView.Close(true);
            }
        }
        #region Public function GetFocusedControl

        /// <summary>
        /// Reacts only to a bare F1 with no Shift, Ctrl or Alt; it then looks for a POU editor in
        /// front whose implementation editor view has an editor, and reads that editor's type name.
        /// </summary>
        private void OnShortcutTriggered(object sender, ShortcutEventArgs e)
        {
            KeyData keyData = e.KeyData;
            if (keyData.ShiftKey || keyData.CtrlKey || keyData.AltKey || e.Key != System.Windows.Input.Key.F1)
            {
                return;
            }

            if (EditorViewInFront?.Editor is IPOUEditor activeVisualLanguageEditor &&
                activeVisualLanguageEditor.ImplementationEditorView?.Editor is { } visualLanguageEditor)
            {
                var editorName = visualLanguageEditor.GetType().FullName;
            }
        }

        /// <summary>
        /// Handlers are held in a WeakMulticastDelegate; GetFocusedControl invokes them with the
        /// sender and the control packed into an object array.
        /// </summary>
        public event EventHandler<Control> FocusedControlChanged
        {
            add => _focusedControlChanged = WeakMulticastDelegate.Combine(_focusedControlChanged, value);
            remove => _focusedControlChanged = WeakMulticastDelegate.Remove(_focusedControlChanged, value);
        }
        private WeakMulticastDelegate _focusedControlChanged;

        public event EventHandler<nint> FocusedWindowChanged
        {
            add => _focusedWindowChanged = WeakMulticastDelegate.Combine(_focusedWindowChanged, value);
            remove => _focusedWindowChanged = WeakMulticastDelegate.Remove(_focusedWindowChanged, value);
        }
        private WeakMulticastDelegate _focusedWindowChanged;

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetWindowText(nint hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetWindowTextLength(nint hWnd);

        /// <summary>
        /// GetWindowTextLength does not count the terminating null, so one is added to give
        /// GetWindowText room; a 5-character title gets a buffer of 6 and returns the 5 characters.
        /// </summary>
        public static string GetWindowTitle(nint hWnd)
        {
            var len = GetWindowTextLength(hWnd) + 1;
            var sb = new StringBuilder(len);
            GetWindowText(hWnd, sb, len);
            return sb.ToString();
        }

        /// <summary>
        /// Maps the Win32 focus window to a WinForms control and remembers both handles.
        /// FocusedWindowChanged and FocusedControlChanged fire only when the handle differs from
        /// the one seen on the previous call, so these events come from calls to this method, for
        /// example through GetFocusedControls.
        /// </summary>
        public Control GetFocusedControl()
        {
            nint hwndFocus = User32.GetFocus();

            bool focusChanged = hwndFocus != _lastFocusedWindowHandle;
            _lastFocusedWindowHandle = hwndFocus;

            Control control = null;
            if (hwndFocus != IntPtr.Zero)
            {
                // FromChildHandle walks up from a native child window, so focus inside a child
                // window that is not itself a Control still resolves to the control containing it.
                control = Control.FromHandle(hwndFocus) ?? Control.FromChildHandle(hwndFocus); ;
            }
            // When the focus window maps to no control, the previously focused control is kept,
            // unless the active view is a navigator control; note that reading ActiveView can
            // itself raise ActiveViewChanged.
            if (control == null && !(ActiveView is INavigatorControl) && _lastFocusedControlHandle != IntPtr.Zero)
            {
                control = Control.FromHandle(_lastFocusedControlHandle) ?? Control.FromChildHandle(_lastFocusedControlHandle);
            }
            // No control gives zero here; for example, a change from handle 0x1234 to a window
            // with no control fires the control event once with a null control, and later calls
            // with no control fire nothing.
            nint lastFocusedHandle = control?.Handle ?? IntPtr.Zero;
            bool focusedControlChanged = lastFocusedHandle != _lastFocusedControlHandle;
            _lastFocusedControlHandle = lastFocusedHandle;

            if (focusChanged)
            {
                if (hwndFocus != IntPtr.Zero)
                {
                    _logger.Debug(() => $"Window 0x{hwndFocus.ToString("X8")} '{GetWindowTitle(hwndFocus)}' got focus");
                }

                _focusedWindowChanged?.Invoke(new object[] { this, hwndFocus });
            }

            if (focusedControlChanged)
            {
                if (control != null)
                {
                    _logger.Debug(() => $"Control 0x{control.Handle.ToString("X8")} '{control.GetType().Name}' got focus");
                }

                _focusedControlChanged?.Invoke(new object[] { this, control });
            }

            return control;
        }

        /// <summary>
        /// Lazily yields the focused control and then each parent up to the top-level control;
        /// GetFocusedControl, and with it the focus events, runs only when enumeration starts.
        /// </summary>
        public IEnumerable<Control> GetFocusedControls()
        {
            Control c = GetFocusedControl();
            while (c != null)
            {
                yield return c;
                c = c.Parent;
            }
        }
        #endregion

        #region Public function StartLengthyOperation


        /// <summary>
        /// The single real progress callback; while it is unfinished, further requests receive a
        /// dummy instead.
        /// </summary>
        private ProgressCallback _progressCallback;

        /// <summary>
        /// Hands out at most one live ProgressCallback; a caller arriving while it runs gets a
        /// DummyProgressCallback that reports nothing but counts as active until its own Finish.
        /// </summary>
        public IProgressCallback StartLengthyOperation()
        {
            Singleton.VerifyAccess();

            if (_progressCallback == null || _progressCallback.Finished)
            {
                _progressCallback = new ProgressCallback();
                return _progressCallback;
            }

            return new DummyProgressCallback();
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true while the real callback is unfinished
        /// or while any dummy has not yet been finished.
        /// </summary>
        public bool LengthyOperationIsActive =>
            _progressCallback != null && !_progressCallback.Finished || DummyProgressCallback.HasActiveDummyCallbacks;

        /// <summary>
        /// Forwards progress to the progress service and throttles item updates: the first item is
        /// reported at once, later ones are stored and pushed on the Tick500 event if their text
        /// changed. Every member locks _syncRoot so the tick handler and the reporting calls do not
        /// interleave.
        /// </summary>
        private class ProgressCallback : IProgressCallback
        {
            private static readonly Log _logger = new Log(MethodInfo.GetCurrentMethod().DeclaringType);
            private Progress _progress;
            private string _lastAction;
            private int?   _lastValue;
            private string _lastReportedAction;
            private readonly object _syncRoot = new object();

            /// <summary>
            /// Subscribes to the static Tick500 event, and only Finish unsubscribes; until then the
            /// event keeps this instance referenced.
            /// </summary>
            public ProgressCallback()
            {
                Singleton.Tick500 += Tick500;
            }

            private void Tick500(object sender, EventArgs e)
            {
                lock (_syncRoot)
                {
                    ReportAction();
                }
            }

            /// <summary>
            /// Reports only when a progress entry exists and the item text differs from the one
            /// last reported; if the item stays A while only the count changes, later ticks send
            /// nothing.
            /// </summary>
            private void ReportAction()
            {
                if (_lastAction != null && _progress != null && _lastAction != _lastReportedAction)
                {
                    _progress.ReportAction(_lastAction, _lastValue);
                    _lastReportedAction = _lastAction;
                }
            }

            /// <summary>
            /// The first call creates the progress entry through the service with the task name and
            /// total; later calls reuse it, renaming it and setting the new total and unit with the
            /// value back at 0. Without a service only the task name is logged.
            /// </summary>
            public void NextTask(string task, int itemsTotal, string itemsUnit)
            {
                lock (_syncRoot)
                {
                    if (_progress != null)
                    {
                        _progress.Name = task;
                        _progress.MaxValue = itemsTotal;
                        _progress.ValueUnit = itemsUnit;
                        _progress.Value = 0;
                    }
                    else if (Singleton.ProgressService != null)
                    {
                        _progress = Singleton.ProgressService.AddProgress(task, itemsTotal);
                    }
                    else
                    {
                        _logger.Debug(task);
                    }
                }
            }

            /// <summary>
            /// _lastAction is never reset to null, so only the first item in this callback's
            /// lifetime is reported at once; every later item waits for the tick.
            /// </summary>
            public void TaskProgress(string item)
            {
                lock (_syncRoot)
                {
                    if (_progress != null)
                    {
                        var reportImmediately = _lastAction == null;
                        _lastAction = item;
                        _lastValue = null;
                        if (reportImmediately)
                        {
                            ReportAction();
                        }
                    }
                    else
                    {
                        _logger.Debug(() => $"ProgressService.TaskProgress('{item}')");
                    }
                }
            }

            public void TaskProgress(string item, int itemCount)
            {
                lock (_syncRoot)
                {
                    if (_progress != null)
                    {
                        var reportImmediately = _lastAction == null;
                        _lastAction = item;
                        _lastValue = itemCount;
                        if (reportImmediately)
                        {
                            ReportAction();
                        }
                    }
                    else
                    {
                        _logger.Debug(() => $"ProgressService.TaskProgress('{item}', {itemCount})");
                    }
                }
            }

            /// <summary>
            /// Disposes the progress entry and detaches from the tick; once Finished is true,
            /// StartLengthyOperation creates a new callback on the next request.
            /// </summary>
            public void Finish()
            {
                lock (_syncRoot)
                {
                    if (_progress != null)
                    {
                        _progress.Dispose();
                        _progress = null;
                    }

                    Finished = true;
                    Singleton.Tick500 -= Tick500;
                }
            }

            /// <summary>
            /// These callbacks can never be aborted, and setting Abortable has no effect.
            /// </summary>
            public bool Aborting => false;
            public bool Abortable { get => false; set { } }

            public bool Finished { get; private set; }
        }

        private class DummyProgressCallback : IProgressCallback
        {
            private static readonly List<DummyProgressCallback> _activeCallbacks = new List<DummyProgressCallback>();

            internal static bool HasActiveDummyCallbacks => _activeCallbacks.Count > 0;

            public bool Aborting => false;
            public bool Abortable { get => false; set { } }

            internal DummyProgressCallback()
            {
                _activeCallbacks.Add(this);
            }

            public void NextTask(string stTask, int nItemsTotal, string stItemsUnit)
            {
            }

            public void Finish()
            {
                _activeCallbacks.Remove(this);
            }

            public void TaskProgress(string stItem, int nItemsCompletedIncrement)
            {
            }

            public void TaskProgress(string stItem)
            {
            }
        }
        #endregion

        #region Public function get_ActiveView
        /// <summary>
        /// The getter runs through Singleton.Invoke, refreshes the active workspace's active view
        /// and takes its inner view, falling back to the front editor view; without an active
        /// workspace the result is null. A change by reference raises ActiveViewChanged on the
        /// inner frame, so simply reading this property can fire that event.
        /// </summary>
        public IView ActiveView
        {
            get
            {
                return Singleton.Invoke(() =>
                {
                    var oldActiveView = _activeView;

                    var workspaceManagerActiveWorkspace = _workspaceManager.ActiveWorkspace;
                    if (workspaceManagerActiveWorkspace != null)
                    {
                        workspaceManagerActiveWorkspace.UpdateActiveView();
                        _activeView = workspaceManagerActiveWorkspace.ActiveView?.InnerView
                                      ?? workspaceManagerActiveWorkspace.EditorViewInFront?.InnerView;
                    }
                    else
                    {
                        _activeView = null;
                    }

                    if (!ReferenceEquals(_activeView, oldActiveView))
                    {
                        _logger.Debug(() => "get_ActiveView: " + (_activeView?.GetType().ToString() ?? "null"));
                        RaiseActiveViewChanged();
                    }

                    return _activeView;
                });

            }
            // Only views wrapped in the active workspace can be activated; any other value, and
            // any value when there is no active workspace, is ignored.
            set
            {
                Singleton.VerifyUIAccess();

                Workspace workspaceManagerActiveWorkspace = _workspaceManager.ActiveWorkspace;
                CdsView cdsView = workspaceManagerActiveWorkspace?.FindView<CdsView>(value);
                if (cdsView == null)
                {
                    return;
                }
                workspaceManagerActiveWorkspace.ActiveView = cdsView;
            }
        }

        /// <summary>
        /// An active editor view wins; otherwise the active workspace's front editor view is
        /// returned, or null when there is none or it is not an IEditorView.
        /// </summary>
        public IEditorView EditorViewInFront
        {
            get
            {
                Singleton.VerifyUIAccess();

                if (ActiveView is IEditorView editorView)
                {
                    return editorView; // active editor view overrules
                }
                return _workspaceManager.ActiveWorkspace?.EditorViewInFront?.InnerView as IEditorView;
            }
            // As with ActiveView, only editor views wrapped in the active workspace can be brought
            // to the front; anything else is ignored.
            set
            {
                Singleton.VerifyUIAccess();

                var workspaceManagerActiveWorkspace = _workspaceManager.ActiveWorkspace;
                var cdsView = workspaceManagerActiveWorkspace?.FindView<CdsEditorView>((IView)value);
                if (cdsView == null)
                {
                    return;
                }
                workspaceManagerActiveWorkspace.EditorViewInFront = cdsView;
            }
        }

        public Form Form => InnerFrame.Form;
        #endregion
        #region Public function get_MenuConfiguration
        public IMenuConfiguration MenuConfiguration => _menuConfiguration;
        #endregion
        #region Public function GetDeviceEditorPage
        private readonly List<ICustomizedEditorViewFactorySelector> _customizedEditorViewFactorySelectors = new List<ICustomizedEditorViewFactorySelector>();

        /// <summary>
        /// Collects one instance of each plug-in type implementing
        /// ICustomizedEditorViewFactorySelector, in the order the plug-in cache lists them. A type
        /// whose creation throws or returns null is skipped, and without a component manager or
        /// plug-in cache the list stays empty.
        /// </summary>
        private void InitializeCustomizedEditorViewFactorySelectorList()
        {
            if (ComponentManager.Singleton == null || ComponentManager.Singleton.PlugInCache == null)
                return;
            foreach (Guid guid in
                             ComponentManager.Singleton.PlugInCache.GetTypesFast(
                                     typeof(ICustomizedEditorViewFactorySelector).FullName,
                                 null))
            {
                try
                {
                    var customizedSelector = ComponentManager.Singleton.CreateInstance<ICustomizedEditorViewFactorySelector>(guid);
                    if (customizedSelector != null)
                    {
                        _customizedEditorViewFactorySelectors.Add(customizedSelector);
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Opens or activates the device editor in the given workspace through the explicit
        /// ICdsFrame member and returns the named page, or null when no device editor frame results
        /// from the open.
        /// </summary>
        public ICdsEditorPage GetDeviceEditorPage(Guid deviceGuid, string pageName, Guid workspaceInstanceId)
        {
            var workspace = _workspaceManager.GetWorkspace(workspaceInstanceId);
            var editorView = ((ICdsFrame)this).OpenEditorView<ICdsDeviceEditorFrame>(deviceGuid, Guid.Empty, null, workspace.InstanceGuid);
            return editorView?.GetEditorPage(pageName);
        }
        #endregion

        internal Shortcut[] GetShortcuts(Guid commandGuid)
        {
            Singleton.VerifyUIAccess();
            return _shortcutManager.GetShortcuts(commandGuid);
        }

        ICdsMainForm ICdsFrame3.MainForm => _mainForm;

        public CdsMainForm MainForm => _mainForm;

        private readonly CdsMainForm _mainForm;

        #region OpenEditorView
        /// <summary>
        /// Resolves the object's node in the project structure, opens the editor in the chosen
        /// workspace and returns the wrapper of the resulting inner view as T; the result is null
        /// when the open is cancelled, yields no view, or the wrapper is not a T.
        /// </summary>
        T ICdsFrame.OpenEditorView<T>(Guid objectGuid, Guid factoryGuid, string instanceData, Guid workspaceInstanceId)
        {
            return Singleton.Invoke(() =>
            {
                var node = Singleton.ProjectManager.ProjectStructure.FindNode(objectGuid);
                var innerEditorView = OpenEditorView(
                    APEnvironment.ObjectMgr.GetMetaObjectStub(node.ProjectHandle, node.ObjectGuid),
                    factoryGuid, instanceData, _workspaceManager.GetWorkspace(workspaceInstanceId));

                if (innerEditorView == null)
                {
                    return null;
                }

                return _workspaceManager.FindView<CdsEditorView>(innerEditorView) as T;
            });
        }

        #endregion

        #region Views
        /// <summary>
        /// Opens or activates the view in the chosen workspace and then looks up its wrapper across
        /// all workspaces through the workspace manager.
        /// </summary>
        ICdsView ICdsFrame.OpenView(Guid factoryGuid, string instanceData, Guid workspaceInstanceId)
        {
            return Singleton.Invoke(() =>
            {
                var innerView = OpenView(factoryGuid, instanceData, _workspaceManager.GetWorkspace(workspaceInstanceId));
                return Singleton.WorkspaceManager.FindView<CdsView>(innerView);
            });
        }

        /// <summary>
        /// Finds the wrapper by its instance guid across all workspaces and closes its inner view;
        /// an unknown guid does nothing.
        /// </summary>
        void ICdsFrame.CloseView(Guid viewInstanceId)
        {
            Singleton.Invoke(() =>
            {
                CdsView view = _workspaceManager.GetAllViews<CdsView>().FirstOrDefault(v => v.InstanceGuid == viewInstanceId);
                if (view != null)
                {
                    CloseView(view.InnerView);
                }
            });
        }
        #endregion

        #region Add Device Dialog

        /// <summary>
        /// An already open add-device dialog is re-initialised with the new mode; otherwise a new
        /// one is created, initialised and shown modelessly with the frame form as owner.
        /// </summary>
        void ICdsFrame.OpenAddDeviceDialog(AddDeviceMode mode)
        {
            Singleton.Invoke(() =>
            {
                var instance = AddDeviceFormExWrapper.Instance;
                if (instance != null)
                {
                    instance.Initialize(mode);
                }
                else
                {
                    instance = AddDeviceFormExWrapper.CreateInstance();
                    instance.Initialize(mode);
                    instance.Show(APEnvironment.FrameForm);
                }
            });
        }

        void ICdsFrame.CloseAddDeviceDialog()
        {
            Singleton.Invoke(() => AddDeviceFormExWrapper.Instance?.Close());
        }
        #endregion
        #endregion
        #endregion

        #region Public events
        /// <summary>
        /// Forwarded to the inner frame, which is also the event that RaiseActiveViewChanged fires.
        /// </summary>
        public event EventHandler ActiveViewChanged
        {
            add => InnerFrame.ActiveViewChanged += value;
            remove => InnerFrame.ActiveViewChanged -= value;
        }
        /// <summary>
        /// Raised for views kept outside the workspaces; asking OpenView again for a floating view
        /// raises FloatingViewOpened again for the same wrapper.
        /// </summary>
        public event EventHandler<CdsView> FloatingViewOpened;
        public event EventHandler<CdsView> FloatingViewClosed;

        /// <summary>
        /// These events hold their handlers weakly and are raised by the On... methods below, after
        /// the main form wrapper has seen the same args.
        /// </summary>
        public event ViewCancelEventHandler ViewOpening
        {
            add => _viewOpening = WeakMulticastDelegate.Combine(_viewOpening, value);
            remove => _viewOpening = WeakMulticastDelegate.Remove(_viewOpening, value);
        }
        private WeakMulticastDelegate _viewOpening;

        public event ModalViewCancelEventHandler ModalViewOpening
        {
            add => _modalViewOpening = WeakMulticastDelegate.Combine(_modalViewOpening, value);
            remove => _modalViewOpening = WeakMulticastDelegate.Remove(_modalViewOpening, value);
        }
        private WeakMulticastDelegate _modalViewOpening;

        public event ViewEventHandler ViewOpened
        {
            add => _viewOpened = WeakMulticastDelegate.Combine(_viewOpened, value);
            remove => _viewOpened = WeakMulticastDelegate.Remove(_viewOpened, value);
        }
        private WeakMulticastDelegate _viewOpened;

        public event ViewCancelEventHandler ViewClosing
        {
            add => _viewClosing = WeakMulticastDelegate.Combine(_viewClosing, value);
            remove => _viewClosing = WeakMulticastDelegate.Remove(_viewClosing, value);
        }
        private WeakMulticastDelegate _viewClosing;

        public event ViewEventHandler ViewClosed
        {
            add => _viewClosed = WeakMulticastDelegate.Combine(_viewClosed, value);
            remove => _viewClosed = WeakMulticastDelegate.Remove(_viewClosed, value);
        }
        private WeakMulticastDelegate _viewClosed;

        #endregion

        #region Public function GetWorkspaceViewInfo
        /// <summary>
        /// Matches wrappers in all workspaces by project handle and object guid and returns their
        /// inner views. The LINQ query is deferred, so the filtering itself runs when the caller
        /// enumerates the result.
        /// </summary>
        public IEnumerable<IEditorView> GetWorkspaceEditorViews(int projectHandle, Guid objectGuid)
        {
            return Singleton.Invoke(() =>
                _workspaceManager.GetAllViews<CdsEditorView>()
                                 .Where(p => p.Editor.ProjectHandle == projectHandle &&
                                             p.Editor.ObjectGuid == objectGuid)
                                 .Select(p => p.InnerView)
                                 .Cast<IEditorView>());
        }

        public IEnumerable<IEditorView> GetWorkspaceEditorViews()
        {
            return Singleton.Invoke(() =>
                _workspaceManager.GetAllViews<CdsEditorView>()
                    .Select(p => p.InnerView)
                    .Cast<IEditorView>());
        }

        /// <summary>
        /// A null stub throws ArgumentNullException from inside the Invoke delegate.
        /// </summary>
        public IEnumerable<IEditorView> GetWorkspaceEditorViews(IMetaObjectStub metaObject)
        {
            return Singleton.Invoke(() =>
            {
                if (metaObject == null)
                    throw new ArgumentNullException(nameof(metaObject));
                return GetWorkspaceEditorViews(metaObject.ProjectHandle, metaObject.ObjectGuid);
            });
        }

        #endregion
        #region Public function GetWorkspaceViews
        /// <summary>
        /// Returns the inner view of every wrapper the workspace manager lists across its
        /// workspaces.
        /// </summary>
        public IEnumerable<IView> GetWorkspaceViews()
        {
            Singleton.VerifyAccess();

            var allViews = _workspaceManager.GetAllViews<CdsView>();
            return allViews.Select(p => p.InnerView);
        }
        #endregion
        #region Public function GetWorkspaceViews

        public IEnumerable<IView> GetWorkspaceViews(Guid factoryGuid)
        {
            Singleton.VerifyAccess();
            return _workspaceManager.GetAllViews<CdsView>().Where(p => p.FactoryGuid == factoryGuid).Select(p => p.InnerView);
        }
        #endregion
        #region Public function GetWorkspaceViewInfo

        /// <summary>
        /// The wrapper found for the view serves as its view info; an unknown view gives whatever
        /// FindView returns for it.
        /// </summary>
        public IViewInfo GetWorkspaceViewInfo(IView view)
        {
            Singleton.VerifyUIAccess();

            return _workspaceManager.FindView<CdsView>(view);
        }
        #endregion
        #region Public function GetWorkspaceVisibility
        /// <summary>
        /// Returns null when no wrapper exists for the view and otherwise the default
        /// ViewVisibility value.
        /// </summary>
        public ViewVisibility? GetWorkspaceVisibility(IView viewOrEditorView)
        {
            Singleton.VerifyUIAccess();

            var view = _workspaceManager.FindView<CdsView>(viewOrEditorView);
            return view == null ? (ViewVisibility?) null : default(ViewVisibility);
        }
        #endregion

        #region Public functions - Editors
        
        #region Public function SaveEditorViews
        /// <summary>
        /// Collects the object's editor views from the inner frame and from the workspaces and
        /// removes duplicates, so no view is saved twice before each editor saves.
        /// </summary>
        public void SaveEditorViews(int projectHandle, Guid objectGuid)
        {
            Singleton.VerifyUIAccess();

            var views = InnerFrame.GetEditorViews(projectHandle, objectGuid);
            var newViews = GetWorkspaceEditorViews(projectHandle, objectGuid);
            foreach (var v in views.Concat(newViews).Distinct())
            {
                v.Editor.Save(true);
            }
        }

        #endregion
        #region Public function GetDefaultEditorViewFactory

        /// <summary>
        /// Picks a factory in three steps: the registered default when it is set and resolves to a
        /// factory; otherwise every editor factory that accepts the object type and is not a
        /// properties editor, in registry order, then edited by each customized selector in turn;
        /// the first remaining entry wins. An empty guid means none was found, and a null stub also
        /// yields it.
        /// </summary>
        public Guid GetDefaultEditorViewFactory(IMetaObjectStub metaObjectStub)
        {
            Singleton.VerifyUIAccess();

            if (metaObjectStub == null)
                return Guid.Empty;
            Guid defaultEditorViewFactory = APEnvironment.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(
                metaObjectStub.ObjectType, metaObjectStub.EmbeddedObjectTypes);
            if (defaultEditorViewFactory != Guid.Empty &&
                APEnvironment.Frame.ViewFactoryManager.GetEditorViewFactory(defaultEditorViewFactory) != null)
            {
                return defaultEditorViewFactory;
            }

            List<Guid> editorViewFactoryList = new List<Guid>();
            foreach (Guid viewFactory in APEnvironment.Frame.ViewFactoryManager.EditorViewFactories)
            {
                IEditorViewFactory editorViewFactory =
                    APEnvironment.Frame.ViewFactoryManager.GetEditorViewFactory(viewFactory);
                if (editorViewFactory.AcceptsObjectType(metaObjectStub.ObjectType,
                            metaObjectStub.EmbeddedObjectTypes) &&
                    !(editorViewFactory is IPropertiesEditorViewFactory))
                {
                    editorViewFactoryList.Add(viewFactory);
                }
            }

            foreach (ICustomizedEditorViewFactorySelector customizedEditorViewFactorySelector in
                     _customizedEditorViewFactorySelectors)
            {
                customizedEditorViewFactorySelector.EditEditorViewFactoryList(editorViewFactoryList,
                    metaObjectStub.ObjectType, metaObjectStub.EmbeddedObjectTypes);
            }

            if (editorViewFactoryList.Count > 0)
            {
                return editorViewFactoryList[0];
            }

            return Guid.Empty;
        }
        #endregion
        /// <summary>
        /// Main open path: raises OpeningEditorView and stops if a handler cancels, resolves the
        /// factory, closes a matching wrapper in another workspace and the inner frame's own editor
        /// views for the object, then dispatches on the factory kind. Only modeless factories
        /// return a view; modal and external factories return null even though they opened
        /// something.
        /// </summary>
        public IEditorView OpenEditorView(IMetaObjectStub metaObject, Guid factoryGuid, string instanceData, ViewManager viewManager)
        {
            Singleton.VerifyUIAccess();

            OpeningEditorViewEventArgs e = null;
            // The args are created only when the event source invokes this factory; if it does
            // not, e stays null and the pattern below treats the open as not cancelled.
            _openingEditorView.Invoke(this, () => e = new OpeningEditorViewEventArgs(viewManager.InstanceGuid,
                    metaObject.ObjectGuid));
            if (e is {Canceled: true})
            {
                return null;
            }
            
            if (factoryGuid == Guid.Empty)
            {
                factoryGuid = GetDefaultEditorViewFactory(metaObject);
                if (factoryGuid == Guid.Empty)
                {
                    return null;
                }
            }

            var objectGuid = metaObject.ObjectGuid;

            // Only the first matching wrapper in another workspace is closed, because of the
            // break.
            foreach (Workspace p in _workspaceManager.Workspaces.Where(w => w != viewManager))
            {
                var cdsEditorView = p.FindView<CdsEditorView>(factoryGuid, instanceData, v => v.Editor.ObjectGuid == objectGuid);
                if (cdsEditorView != null)
                {
                    cdsEditorView.Close();
                    break;
                }
            }
            
            // MainFormPatch is suspended while the inner frame closes its own copies, and the
            // finally turns it back on even when a close throws.
            MainFormPatch.Suspended = true;
            try
            {
                foreach (var editorView in InnerFrame.GetEditorViews(metaObject))
                {
                    ((IFrame)InnerFrame).CloseView(editorView);
                }
            }
            finally
            {
                MainFormPatch.Suspended = false;
            }

            // A factory guid that resolves to no factory, or to a factory of none of the three
            // kinds, opens nothing and returns null.
            IEditorViewFactory viewFactory = ViewFactoryManager.GetEditorViewFactory(factoryGuid);
            if (viewFactory is IModelessEditorViewFactory modelessEditorViewFactory)
            {
                return OpenModelessEditorView(metaObject, factoryGuid, instanceData, viewManager,
                    modelessEditorViewFactory);
            }

            if (viewFactory is IModalEditorViewFactory editorViewFactory)
            {
                OpenModalEditor(metaObject, editorViewFactory);
            }
            else
            {
                (viewFactory as IExternalEditorViewFactory)?.Create(metaObject);
            }

            return null;
        }

        /// <summary>
        /// Lets callers fire the inner frame's ActiveViewChanged directly; the ActiveView getter
        /// calls it whenever the active view changes by reference.
        /// </summary>
        public void RaiseActiveViewChanged()
        {
            Singleton.VerifyUIAccess();
            InnerFrame.RaiseActiveViewChanged();
        }

        /// <summary>
        /// Creates the view, binds it to the object and lets the frame and subscribers cancel. If
        /// the workspace already wraps a view for this factory, instance data and object, that one
        /// is brought to the front, the new control is disposed and the existing inner view is
        /// returned. Otherwise the view is docked, reloaded, wrapped, added to the workspace and to
        /// the engine's editor manager, and announced.
        /// </summary>
        private IEditorView OpenModelessEditorView(
            IMetaObjectStub metaObject,
            Guid factoryGuid,
            string instanceData,
            ViewManager viewManager,
            IModelessEditorViewFactory editorViewFactory)
        {
            IEditorView editorView = editorViewFactory.Create();
            if (editorView == null)
            {
                return null;
            }

            editorView.Editor.SetObject(metaObject.ProjectHandle, metaObject.ObjectGuid);
            // SetObject runs before the cancel check, so subscribers receive a view already bound
            // to its object; a cancelled view has its control disposed.
            if (OnViewOpening(new ViewCancelEventArgs(editorView)))
            {
                editorView.Control?.Dispose();
                return null;
            }

            CdsEditorView cdsEditorView = viewManager.FindView<CdsEditorView>(factoryGuid, instanceData,
                view => view.Editor.ProjectHandle == metaObject.ProjectHandle &&
                        view.Editor.ObjectGuid == metaObject.ObjectGuid);
            if (cdsEditorView != null)
            {
                viewManager.EditorViewInFront = cdsEditorView;
                editorView.Control?.Dispose();
                return cdsEditorView.InnerView as IEditorView;
            }

            editorView.Control.Dock = DockStyle.Fill;
            editorView.Editor.Reload();

            CdsEditorView cdsView;
            // A view that is also a device editor frame gets the device-editor wrapper, so callers
            // asking for ICdsDeviceEditorFrame can find it; any other editor view gets the plain
            // editor wrapper.
            if (editorView is IDeviceEditorFrame2 deviceEditorFrame)
            {
                cdsView = new Zallevia.FunctionTool.ElreViaService.View.CdsDeviceEditorFrame(deviceEditorFrame, factoryGuid, instanceData);
            }
            else
            {
                cdsView = new Zallevia.FunctionTool.ElreViaService.View.CdsEditorView(editorView, factoryGuid, instanceData);
            }

            viewManager.AddView(cdsView);
            APEnvironment.Engine.EditorManager.AddEditor(editorView.Editor);
            OnViewOpened(new OpenViewEventArgs(editorView, default(OpenViewReason)));

            // Errors from the visibility notifications are logged rather than thrown, so a failing
            // view still ends up open and returned.
            if (editorView is INotifyOnVisibilityChanged visibilityView)
            {
                InvokeHelper.SafeInvoke(
                    () => visibilityView.EnableVisibilityChangeNotification(),
                    (ex) => _logger.Error(() => "visibilityView.EnableVisibilityChangeNotification()", ex));

                InvokeHelper.SafeInvoke(
                    () => visibilityView.OnVisibilityChanged(true),
                    (ex) => _logger.Error(() => "visibilityView.OnVisibilityChanged(true)", ex));
            }

            return editorView;
        }

        /// <summary>
        /// Runs the whole modal lifecycle synchronously: bind, allow cancel, reload, register, show
        /// as a dialog owned by the frame form, save with an OK result as the commit flag, close
        /// the editor and dispose the form.
        /// </summary>
        private void OpenModalEditor(IMetaObjectStub metaObjectStub, IModalEditorViewFactory modalEditorViewFactory)
        {
            IModalEditorView modalEditorView = modalEditorViewFactory.Create();
            modalEditorView.Editor.SetObject(metaObjectStub.ProjectHandle, metaObjectStub.ObjectGuid);
            if (OnModalViewOpening(new ModalViewCancelEventArgs(modalEditorView)))
            {
                return;
            }

            modalEditorView.Editor.Reload();
            APEnvironment.Engine.EditorManager.AddEditor(modalEditorView.Editor);
            var dialogResult = modalEditorView.Form.ShowDialog(APEnvironment.FrameForm);
            APEnvironment.Engine.EditorManager.SaveEditor(modalEditorView.Editor,
                dialogResult == DialogResult.OK);
            APEnvironment.Engine.EditorManager.CloseEditor(modalEditorView.Editor);
            modalEditorView.Form.Dispose();
        }

        #endregion
        #region Functions - Views
        /// <summary>
        /// Reuses first: a wrapper with the same factory and instance data in this workspace is
        /// activated, and a floating view from the same factory is announced again instead of
        /// duplicated. Otherwise the view is created, may be cancelled, docked and wrapped, and
        /// kept as floating for the Store factory guid or added to the workspace before ViewOpened
        /// is raised.
        /// </summary>
        public IView OpenView(Guid factoryGuid, string instanceData, ViewManager viewManager)
        {
            Singleton.VerifyUIAccess();

            CdsView cdsView = viewManager.FindView<CdsView>(factoryGuid, instanceData);
            if (cdsView != null)
            {
                viewManager.ActiveView = cdsView;
                return cdsView.InnerView;
            }

            CdsView floatingView = _floatingViews.FirstOrDefault(v => v.FactoryGuid == factoryGuid);
            if (floatingView != null)
            {
                FloatingViewOpened?.Invoke(this, floatingView);
                return floatingView.InnerView;
            }
            

            IView view;
            IViewFactory viewFactory = APEnvironment.Frame.ViewFactoryManager.GetViewFactory(factoryGuid);
            if (viewFactory == null)
            {
                return null;
            }

            view = viewFactory.Create();
            if (view == null)
            {
                return null;
            }

            if (OnViewOpening(new ViewCancelEventArgs(view)))
            {
                view.Control?.Dispose();
                return null;
            }

            view.Control.Dock = DockStyle.Fill;

            (view as INotifyOnVisibilityChanged)?.EnableVisibilityChangeNotification();

            CdsView cdsView1 = new Zallevia.FunctionTool.ElreViaService.View.CdsView(view, factoryGuid, instanceData);

            // Floating views like the ElreVia Store cannot or should not be added to a view manager
            if (factoryGuid == TypeGuids.ViewFactories.Store)
            {
                _floatingViews.Add(cdsView1);
                FloatingViewOpened?.Invoke(this, cdsView1);
            }
            else
            {
                viewManager.AddView(cdsView1);
            }

            OnViewOpened(new OpenViewEventArgs(view, default(OpenViewReason)));

            if (view is INotifyOnVisibilityChanged notifyOnVisibilityChanged)
            {
                notifyOnVisibilityChanged.EnableVisibilityChangeNotification();
                notifyOnVisibilityChanged.OnVisibilityChanged(true);
            }

            return view;
        }

        /// <summary>
        /// Lets subscribers cancel, then removes the view's wrapper from each workspace that holds
        /// it, saving and closing the view's editor first if the engine still has it open, and
        /// removes floating copies as well. ViewClosed is raised only when something was removed,
        /// so closing an unknown view raises ViewClosing but not ViewClosed.
        /// </summary>
        public void CloseView(IView view)
        {
            Singleton.VerifyUIAccess();

            if (OnViewClosing(new ViewCancelEventArgs(view)))
            {
                return;
            }

            CdsView cdsView = null; // CdsView belonging to the inner view to close
            bool viewClosed = false;

            var editor = (view as IEditorView)?.Editor;

            // The Where clause assigns cdsView as a side effect, so inside the loop it is the
            // wrapper found in the current workspace.
            foreach (var workspace in _workspaceManager.Workspaces.Where(w => (cdsView = w.FindView<CdsView>(view)) != null))
            {
                // The editor is saved and closed only while the engine still lists it, so a
                // workspace reached after it was closed does not save it again.
                if (editor != null && APEnvironment.Engine.EditorManager.GetEditors().Contains(editor))
                {
                    APEnvironment.Engine.EditorManager.SaveEditor(editor, true);
                    APEnvironment.Engine.EditorManager.CloseEditor(editor);
                }

                cdsView.Control.DestroyAndDispose();
                workspace.RemoveView(cdsView);
                viewClosed = true;
            }

            // ToArray takes a snapshot of the matches, because removing items from a List while
            // enumerating it directly would throw.
            foreach (var cdsFloatingView  in 
                _floatingViews.Where(v => v.InnerView == view).ToArray())
            {
                _floatingViews.Remove(cdsFloatingView);
                FloatingViewClosed?.Invoke(this, cdsFloatingView);
                viewClosed = true;
            }

            if (viewClosed)
            {
                OnViewClosed(new ViewEventArgs(view));
            }
        }

        /// <summary>
        /// expandTemporarily has no effect; this overload forwards to the workspace overload.
        /// </summary>
        public IView OpenView(Guid factoryGuid, string stInstanceData, bool expandTemporarily, Workspace workspace)
        {
            Singleton.VerifyUIAccess();
            return OpenView(factoryGuid, stInstanceData, workspace);
        }

        /// <summary>
        /// The main form wrapper is notified first with the ignore flag set, so
        /// InnerFrame_ViewOpening skips any inner event this triggers, and the finally clears the
        /// flag even on exceptions. Frame subscribers then see the same args, and a cancel from
        /// either side is returned.
        /// </summary>
        private bool OnViewOpening(ViewCancelEventArgs e)
        {
            _ignoreInnerViewEvents = true;
            try
            {
                _mainFormWrapper.OnViewOpening(e);
            }
            finally
            {
                _ignoreInnerViewEvents = false;
            }

            RaiseViewCancelEvent(_viewOpening, e);
            return e.Cancel;
        }

        private void OnViewOpened(ViewEventArgs e)
        {
            _ignoreInnerViewEvents = true;
            try
            {
                _mainFormWrapper.OnViewOpened(e);
            }
            finally
            {
                _ignoreInnerViewEvents = false;
            }

            RaiseViewEvent(_viewOpened, e);
        }

        /// <summary>
        /// Unlike the other notifiers, closing calls the main form wrapper without setting the
        /// ignore flag.
        /// </summary>
        private bool OnViewClosing(ViewCancelEventArgs e)
        {
            _mainFormWrapper.OnViewClosing(e);
            RaiseViewCancelEvent(_viewClosing, e);
            return e.Cancel;
        }

        private void OnViewClosed(ViewEventArgs e)
        {
            _ignoreInnerViewEvents = true;
            try
            {
                _mainFormWrapper.OnViewClosed(e);
            }
            finally
            {
                _ignoreInnerViewEvents = false;
            }

            RaiseViewEvent(_viewClosed, e);
        }

        private bool OnModalViewOpening(ModalViewCancelEventArgs e)
        {
            _ignoreInnerViewEvents = true;
            try
            {
                _mainFormWrapper.OnModalViewOpening(e);
            }
            finally
            {
                _ignoreInnerViewEvents = false;
            }

            RaiseViewCancelEvent(_modalViewOpening, e);
            return e.Cancel;
        }
        #endregion
        /// <summary>
        /// Weak delegates take their arguments as an object array, with the sender first and the
        /// args second.
        /// </summary>
        private void RaiseViewCancelEvent(WeakMulticastDelegate handler,
                                          CancelEventArgs e)
        {
            handler?.Invoke(new object[] { this, e });
        }

        private void RaiseViewEvent(WeakMulticastDelegate handler,
                                    ViewEventArgs e)
        {
            handler?.Invoke(new object[] { this, e });
        }
        #region ICdsWinFormWrapper
        /// <summary>
        /// Views from the Store factory guid are kept here instead of in a workspace; OpenView
        /// reuses them by factory guid and CloseView removes them.
        /// </summary>
        private readonly List<CdsView> _floatingViews = new List<CdsView>();

        #region ICdsWinFormWrapper Members

        /// <summary>
        /// The application window wrapper; it can be null, and the members below check for that
        /// except Close, which only reaches it when its handle is the non-zero foreground window.
        /// </summary>
        private static ICdsWinFormWrapper WinFormApplication => Singleton.WinFormApplication;

        /// <summary>
        /// Picks the handle in priority order: the main form if it is the foreground window, then
        /// the app window if it is, then the main form if visible, then the app window if visible,
        /// else zero. For example, a hidden main form and a visible app window that is not in the
        /// foreground give the app window's handle.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                var _c = WinFormApplication?.Handle ?? IntPtr.Zero;
                return MainFormInForeground
                    ? MainForm.Handle
                    : AppWindowInForeground
                        ? _c
                        : MainForm.Handle != IntPtr.Zero && WindowManager.IsWindowVisible(MainForm.Handle)
                            ? MainForm.Handle
                            : _c != IntPtr.Zero && WindowManager.IsWindowVisible(_c)
                                ? _c
                                : IntPtr.Zero;
            }
        }

        public bool AppWindowInForeground
        {
            get
            {
                IntPtr _c = WinFormApplication?.Handle ?? IntPtr.Zero;
                // A zero handle is excluded so a missing app window never counts as being in the
                // foreground.
                return WindowManager.GetForegroundWindow() == _c && _c != IntPtr.Zero;
            }
        }

        public bool MainFormInForeground
        {
            get
            {
                IntPtr _m = MainForm.Handle;
                return WindowManager.GetForegroundWindow() == _m && _m != IntPtr.Zero;
            }
        }

        /// <summary>
        /// Activate, Focus and BringToFront act on the main form while it is visible and on the app
        /// window otherwise.
        /// </summary>
        public void Activate()
        {
            if (MainForm.Visible)
                MainForm.InnerForm.Activate();
            else
                WinFormApplication?.Activate();
        }

        public void Focus()
        {
            if (MainForm.Visible)
                MainForm.InnerForm.Focus();
            else
                WinFormApplication?.Focus();
        }

        public void BringToFront()
        {
            if (MainForm.Visible)
                MainForm.InnerForm.BringToFront();
            else
                WinFormApplication?.BringToFront();
        }


        /// <summary>
        /// Runs the delegate through Singleton.Invoke with late-bound arguments; DynamicInvoke
        /// wraps exceptions thrown by the target in TargetInvocationException.
        /// </summary>
        public void Invoke(Delegate dlgt, params object[] args)
        {
            Singleton.Invoke(() => dlgt.DynamicInvoke(args));
        }

        /// <summary>
        /// Closes only whichever window is in the foreground, the main form taking precedence; when
        /// neither is, nothing happens.
        /// </summary>
        public void Close()
        {
            if (MainFormInForeground)
            {
                MainForm.InnerForm.Close();
                return;
            }

            if (AppWindowInForeground)
            {
                WinFormApplication.Close();
            }
        }

        public string Text
        {
            get => WinFormApplication?.Text;
            set
            {
                if (WinFormApplication != null)
                {
                    WinFormApplication.Text = value;
                }
            }
        }

        /// <summary>
        /// The app window passes its cursor as text, and the getter turns that back into a Cursor
        /// by stripping the bracketed prefix and reading the matching static property of Cursors.
        /// For "[Cursor: WaitCursor]" the name is WaitCursor and Cursors.WaitCursor is returned; a
        /// name with no such property gives Cursors.Default. The setter writes Cursor.ToString, the
        /// form this parsing expects.
        /// </summary>
        public Cursor Cursor
        {
            get
            {
                if (MainFormInForeground)
                {
                    return MainForm.InnerForm.Cursor;
                }

                var txtCursor = Singleton.WinFormApplication?.Cursor;
                if (txtCursor == null)
                {
                    return null;
                }

                txtCursor = txtCursor.Replace("[Cursor:", string.Empty).TrimEnd(']').Trim();
                var p = typeof(Cursors).GetProperty(txtCursor, BindingFlags.Static | BindingFlags.Public);
                return p?.GetValue(null) as Cursor ?? Cursors.Default;
            }
            set
            {
                if (MainFormInForeground)
                {
                    MainForm.InnerForm.Cursor = value;
                }
                else if (WinFormApplication != null)
                {
                    WinFormApplication.Cursor = value.ToString();
                }

            }
        }

        /// <summary>
        /// Reports whether a call must be marshalled, as decided by Singleton, the same source that
        /// Invoke above uses.
        /// </summary>
        public bool InvokeRequired => Singleton.InvokeRequired;
        #endregion
        #endregion
    }
}
