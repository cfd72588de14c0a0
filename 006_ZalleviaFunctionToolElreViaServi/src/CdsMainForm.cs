/*
 * Wraps a WinForms main form behind ICdsMainForm1 so callers can show, hide, activate, position
 * and bring it to front, and can open the devices view. The Task-returning variants pass the
 * matching synchronous method to ElreVia.Singleton.InvokeAsync. The form's VisibleChanged event
 * and closing requests raised from outside are passed to subscribers through two event sources.
 * Both run on one shared SynchronizedTaskRunner, and each raise is waited on before it returns.
 * Show and SetPosition share the _syncPos flag and the form's prior visibility to decide whether
 * to copy the application window's placement or only restore a minimized form. PreferMainForm is
 * true only while OpenDevicesView is running.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Threading;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.NavigatorControl;
using Zallevia.ElreVia.Contract.View;
using Zallevia.Common.Contract;
using Zallevia.Shortcuts.Contract;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.Interop;
using Zallevia.ToolSuite.SDK.Threading;


namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// ContextSensitiveOnlineHelp is not implemented here; it is forwarded by member name through
    /// the base class's InvokeMethod on the wrapped form.
    /// </summary>
    public class CdsMainForm : ReflectBase<Form>, ICdsMainForm1
    {
        /// <summary>
        /// Win32 ShowWindow command, passed in Show to restore the form when it is already visible
        /// but minimized.
        /// </summary>
        private const uint SW_RESTORE = 9;

        private readonly Form _mainForm;
        private readonly IFrame9 _frame;

        /// <summary>
        /// Sync the position on the first time the form will be displayed
        /// because until now the form shows always in the center of the screen
        /// if shown with the IFrame interface.
        /// </summary>
        /// <remarks>Not used because does not work currently. Maybe an issue with  the IFrame interface.</remarks>
        private bool _syncPos;

        private readonly EventSource<ICdsMainForm, IClosingEventArgs> _closingEventSource
            = new EventSource<ICdsMainForm, IClosingEventArgs>();
        private readonly EventSource<ICdsMainForm, bool> _visibleChangedSource
            = new EventSource<ICdsMainForm, bool>();

        /// <summary>
        /// One runner serves both event sources, so closing and visibility notifications go through
        /// the same runner; callers block on WaitEx until the handlers have run.
        /// </summary>
        private readonly SynchronizedTaskRunner _eventRuner = new SynchronizedTaskRunner(null, null,
            TaskContinuationOptions.PreferFairness | TaskContinuationOptions.DenyChildAttach);

        /// <summary>
        /// Subscribes to the form's VisibleChanged and Activated events for the whole life of the
        /// wrapper; the frame is kept for OpenDevicesView.
        /// </summary>
        public CdsMainForm(Form mainForm, IFrame9 frame) : base(mainForm)
        {
            _mainForm = mainForm;
            mainForm.VisibleChanged += OnVisibleChanged;
            // Each activation of the main form clears the active workspace.
            mainForm.Activated += (s, e) =>
            {
                ElreVia.Singleton.WorkspaceManager.ActiveWorkspace = null;
            };

            _frame = frame;
        }

        /// <summary>
        /// Gives direct access to the wrapped form, bypassing the InvokeAsync marshalling used by
        /// the async members.
        /// </summary>
        public Form InnerForm { get => _mainForm; }

        public bool ContextSensitiveOnlineHelp()
        {
            return InvokeMethod<bool>(nameof(ContextSensitiveOnlineHelp));
        }

        /// <summary>
        /// Indicates that the next show will prefer the main form of ElreVia over PhysicsViewer.
        /// </summary>
        public bool PreferMainForm { get; private set; }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            // The visibility is read here, on the form's thread, before the runner executes, so
            // handlers receive the value at the moment of the change and not a later state.
            var visible = _mainForm.Visible;

            _eventRuner.Run(() => _visibleChangedSource.Invoke(this, visible)).WaitEx();
        }

        Task ICdsMainForm.ShowAsync()
        {
            return ElreVia.Singleton.InvokeAsync(Show);
        }

        /// <summary>
        /// Visibility is read before Show because afterwards the form is always visible. Manual
        /// start position lets the bounds assigned by SetPosition take effect. TopMost is raised
        /// only around Show to lift the form above other windows, then put back to its previous
        /// value.
        /// </summary>
        public void Show()
        {
            var handle = ElreVia.Singleton.WinFormApplication.Handle;
            var isRestore = _mainForm.Visible;
            _mainForm.StartPosition = FormStartPosition.Manual;
            var loc = _mainForm.TopMost;
            _mainForm.TopMost = true;
            _mainForm.Show();
            _mainForm.TopMost = loc;

            // A form that was hidden (first show or after Hide) takes the application window's
            // placement; one that was already visible and minimized is restored; one already
            // visible and not minimized is left where it is.
            if (_syncPos || !isRestore)
            {
                SetPosition(handle);
            }
            else if (_mainForm.WindowState == FormWindowState.Minimized)
            {
                WindowManager.ShowWindow(_mainForm.Handle, SW_RESTORE);
            }

            _syncPos = false;
        }

        public Task SetPositionAsync(IntPtr sourceWindow)
        {
            return ElreVia.Singleton.InvokeAsync(() => SetPosition(sourceWindow));
        }

        /// <summary>
        /// Returns without change if either handle is zero. If the source window is in the normal
        /// state, its actual rectangle is used; otherwise its stored normal position is used.
        /// Example on OS major version 6 or later: source Left 100, Top 50, Right 900, Bottom 650
        /// gives form Left 93, Top 50, Width 814, Height 607.
        /// </summary>
        private void SetPosition(IntPtr sourceWindow)
        {
            var handle = _mainForm.GetSafeHandle();
            if (sourceWindow == IntPtr.Zero || handle == IntPtr.Zero)
                return;

            // Both Win32 queries must succeed; if either fails, the form keeps its current bounds
            // and state.
            if (WindowHelper.GetWindowPlacement(sourceWindow, out WindowPlacementW windowPlacement)
                && WindowHelper.GetWindowRect(sourceWindow, out RectW windowRect))
            {
                RectW placement = windowPlacement.ShowCmd == ShowCommand.Cmd_Normal ? windowRect : windowPlacement.NormalPosition;

                // Windows Vista...Windows 10 add a kind of a transparent border around
                // all windows 7 pixels at the leftmost, bottommost, and rightmost 
                // edges of the window.
                // https://docs.microsoft.com/en-us/windows/win32/dwm/customframe#extending-the-client-frame
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    placement.Left -= 7;
                    placement.Right += 7;
                    placement.Bottom += 7;
                }
                _mainForm.Left = placement.Left;
                _mainForm.Top = placement.Top;
                _mainForm.Width = placement.Right - placement.Left;
                _mainForm.Height = placement.Bottom - placement.Top;

                // The "true" size of the window when maximized is calculated on every restore
                // according to https://stackoverflow.com/questions/1317936/c-how-to-maximize-a-window-without-losing-its-restored-size
                _mainForm.WindowState = FormWindowState.Normal;
                // The form is switched to Normal first so the bounds just assigned become its
                // restore size, and is only then maximized when the source window is maximized.
                if (windowPlacement.ShowCmd == ShowCommand.Cmd_Maximized)
                    _mainForm.WindowState = FormWindowState.Maximized;
            }
        }

        public Task OpenDevicesViewAsync(System.Guid[] guidsToSelect)
        {
            return ElreVia.Singleton.InvokeAsync(() => OpenDevicesView(guidsToSelect));
        }

        /// <summary>
        /// PreferMainForm is set for the duration of opening the view and reset in finally, so it
        /// is cleared even if OpenView throws.
        /// </summary>
        public void OpenDevicesView(System.Guid[] guidsToSelect)
        {
            PreferMainForm = true;

            try
            {
                var nc3 = _frame.OpenView(TypeGuids.StructuredViews.Devices) as INavigatorControl3;
                // Selection is skipped when the opened view is not an INavigatorControl3, or when
                // guidsToSelect is null or empty.
                if (!(nc3 is null) && guidsToSelect?.Length > 0)
                {
                    // Only nodes whose ObjectGuid appears in guidsToSelect are selected; guids
                    // that match no node are ignored. Each selected node is then expanded.
                    var nodesToSelect = nc3.AllSVNodes.Where(node => guidsToSelect.Contains(node.ObjectGuid)).ToArray();
                    nc3.SelectedSVNodes = nodesToSelect;
                    foreach (var nodeToSelect in nodesToSelect)
                    {
                        nc3.Expand(nodeToSelect.ObjectGuid);
                    }
                }
            }
            finally
            {
                PreferMainForm = false;
            }
        }

        public void Activate()
        {
            // Uses the Handle property, so activation works on the form's safe handle.
            WindowManager.ActivateWindow(Handle);
        }

        Task ICdsMainForm.ActivateAsync()
        {
            return ElreVia.Singleton.InvokeAsync(Activate);
        }

        Task ICdsMainForm.BringToFrontAsync()
        {
            return ElreVia.Singleton.InvokeAsync(BringToFront);
        }

        /// <summary>
        /// Uses the same temporary TopMost switch as Show to raise the form and then restore its
        /// previous TopMost value.
        /// </summary>
        public void BringToFront()
        {
            var tm = _mainForm.TopMost;
            _mainForm.TopMost = true;
            _mainForm.BringToFront();
            _mainForm.TopMost = tm;
        }

        public Task HideAsync()
        {
            return ElreVia.Singleton.InvokeAsync(Hide);
        }

        public void Hide()
        {
            // A form whose handle was never created has never been shown, so hiding is skipped.
            if (!_mainForm.IsHandleCreated)
                return;
            _mainForm.Hide();
        }

        public bool Visible => _mainForm.Visible;

        public IntPtr Handle => _mainForm.GetSafeHandle();

        /// <summary>
        /// Blocks until every closing handler has run, so the caller can read args only after all
        /// handlers are done.
        /// </summary>
        public void RaiseClosing(IClosingEventArgs args)
        {
            _eventRuner.Run(() => _closingEventSource.Invoke(this, args)).WaitEx();
        }

        public IEventSource<ICdsMainForm, IClosingEventArgs> Closing => _closingEventSource;

        public IEventSource<ICdsMainForm, bool> VisibleChanged => _visibleChangedSource;
    }
}
