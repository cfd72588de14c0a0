/*
 * Decides whether edit commands such as undo, cut or paste go to the focused control instead of
 * the environment. Setting InnerControl walks from the control up through its parents and marks it
 * special at the first text box, combo box or SynEdControl found. For a SynEdControl whose direct
 * parent implements ISuppressStandardControlHandling, that parent is kept and asked per command.
 * GetFocusedControl supplies a control to inspect and caches its lookup by window handle.
 */
using System;
using _3S.ElreVia;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.PInvoke;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Helper class that recognizes windowed controls that have, for
    /// instance, a different undo/redo stack, and provides the information
    /// whether to delegate a command to such a control.
    /// </summary>
    class SpecialControlWrapper
    {
        private System.Windows.Forms.Control _innerControl;

        /// <summary>
        /// Initializes an instance that inspects what to do about the given control.
        /// </summary>
        internal SpecialControlWrapper(System.Windows.Forms.Control control = null)
        {
            // Goes through the setter, so the parent walk runs here; with null the setter returns
            // early and the defaults stay, meaning not special and no suppressor.
            InnerControl = control;
        }

        /// <summary>
        /// The focused control, without looking at its ancestor.
        /// </summary>
        public static System.Windows.Forms.Control GetFocusedControl()
        {
            IntPtr handle = User32.GetFocus();

            // The handle-to-control lookup reruns only when the focus handle changes. A handle of
            // zero, or one not owned by a Windows Forms control, gives null.
            if (handle != _focusedWindow)
            {
                _focusedWindow = handle;
                _focusedControl = handle != IntPtr.Zero ? System.Windows.Forms.Control.FromChildHandle(handle) : null;
            }
            return _focusedControl;
        }
        /// <summary>
        /// This cache is static, so all instances share the last focus handle and control.
        /// </summary>
        private static IntPtr _focusedWindow;
        private static System.Windows.Forms.Control _focusedControl;

        /// <summary>
        /// Returns whether the inspected window refers to such a control that has e.g. an own undo or redo stack.
        /// </summary>
        internal bool IsSpecialControl { get; private set; }

        /// <summary>
        /// If IsSpecialControl, returns whether the special control can tell the environment whether to handle
        /// a not yet handled command. This is the case if the special control is the child of an
        /// ISuppressStandardControlHandling window.
        /// </summary>
        internal ISuppressStandardControlHandling SuppressHandling { get; private set; }

        /// <summary>
        /// Determines whether a Undo command should be delegated to a special control,
        /// i.e using its own Undomanager.
        /// </summary>
        internal bool UndoByControl
        {
            get { return HandleStandardCommandByControl(TypeGuids.Commands.Edit.Undo); }
        }

        /// <summary>
        /// Determines whether a Redo command should be delegated to a special control,
        /// i.e using its own Redomanager.
        /// </summary>
        internal bool RedoByControl
        {
            get { return HandleStandardCommandByControl(TypeGuids.Commands.Edit.Redo); }
        }

        /// <summary>
        /// Determines whether a Cut command should be delegated to a special control,
        /// i.e using its own Clipboard.
        /// </summary>
        internal bool CutByControl
        {
            get { return HandleStandardCommandByControl(TypeGuids.Commands.Edit.Cut); }
        }

        /// <summary>
        /// Determines whether a Copy command should be delegated to a special control,
        /// i.e using its own Clipboard.
        /// </summary>
        internal bool CopyByControl
        {
            get { return HandleStandardCommandByControl(TypeGuids.Commands.Edit.Copy); }
        }
        
        /// <summary>
        /// Determines whether a Paste command should be delegated to a special control,
        /// i.e using its own Clipboard.
        /// </summary>
        internal bool PasteByControl
        {
            get { return HandleStandardCommandByControl(TypeGuids.Commands.Edit.Paste); }
        }
        
        /// <summary>
        /// Determines whether a Delete command should be delegated to a special control.
        /// </summary>
        internal bool DeleteByControl
        {
            get { return HandleStandardCommandByControl(TypeGuids.Commands.Edit.Delete); }
        }

        /// <summary>
        /// Determines whether the special control should handle the system context menu itself.
        /// </summary>
        internal bool ContextMenuByControl
        {
            get
            {
                var suppressHandlingEx = SuppressHandling as ISuppressStandardControlHandling2;
                // Without an extended suppressor, whether because there is no host or the host
                // lacks the second interface, the control handles the context menu itself;
                // otherwise it does so only when HandleContextMenuKeysByView is false.
                return suppressHandlingEx == null || !suppressHandlingEx.HandleContextMenuKeysByView;
            }
        }

        /// <summary>
        /// Searches for specific controls, starting at the inner control, and recursively
        /// goes to the parents so that we can find out about special control hosts.
        /// </summary>
        public System.Windows.Forms.Control InnerControl
        {
            get { return _innerControl; }
            set
            {
                // Assigning the same control again skips the walk and keeps the earlier results.
                if (value == _innerControl)
                {
                    return;
                }
                _innerControl = value;
                SuppressHandling = null;
                IsSpecialControl = false;
                // The walk checks the nearest control first. For example, a text box inside a
                // SynEdControl stops at the text box and leaves SuppressHandling null.
                for (System.Windows.Forms.Control C = _innerControl; C != null; C = C.Parent)
                {
                    if (C is System.Windows.Forms.TextBoxBase ||
                        C is System.Windows.Forms.ComboBox)
                    {
                        IsSpecialControl = true;
                        break;
                    }
                    // Matches on the runtime type name alone, so a subclass with a different name
                    // does not match.
                    if (C.GetType().Name == "SynEdControl")
                    {
                        var test = C.Parent as ISuppressStandardControlHandling;
                        if (test != null)
                        {
                            // Only the SynEdControl's direct parent is checked as a suppressor.
                            SuppressHandling = test;
                        }
                        IsSpecialControl = true;
                        break;
                    }
                }
            }
        }

        private bool HandleStandardCommandByControl(Guid gdCommand)
        {
            // Looks only at SuppressHandling, so it also returns true for a control that is not
            // special. It returns false only when a suppressor says the view handles this command.
            return SuppressHandling == null || !SuppressHandling.HandleStandardCommandByView(gdCommand);
        }
    }
}
