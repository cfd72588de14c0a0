using System;
using System.Reflection;
using System.Windows.Forms;

namespace Zallevia.FunctionTool.ElreViaService
{
    public static class ControlExtensions
    {
        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Call this method when you need to call <see cref="Control.DestroyHandle"/> on control inside
        /// destructor and the control may not be initialized (eg. due to opening wrong project file).
        /// Ensures that the control window is destroyed when it has been created.
        /// </summary>
        /// <param name="control"></param>
        public static void DestroyWindow(this Control control)
        {
            if (control == null)
            {
                return;
            }
            if (control.IsHandleCreated)
            {
                _logger.Debug(() => $"Destroying window of control '{control.Name}' ('{control.GetType().FullName}')");
                WinApi.DestroyWindow(control.Handle);
            } 
        }

        /// <summary>
        /// Call this method when you need to dispose and destroy window of a Control inside destructor and the control may not be initialized (eg. due to opening wrong project file).
        /// This is used for e.g. SuiteUI which are already registered in ElreVia via "AddPlugIn" method, and then
        /// the dispose is not called, so it need to be disposed within the destructor of the corresponding CDS plugin.
        /// </summary>
        /// <param name="control"></param>
        public static void DestroyAndDispose(this Control control)
        {
            if (control == null)
            {
                return;
            }
            if (control.IsHandleCreated)
            {
                _logger.Debug(() => $"Destroying window of control '{control.Name}' ('{control.GetType().FullName}')");
                WinApi.DestroyWindow(control.Handle);
            }
            if (!control.IsDisposed)
            {
                _logger.Debug(() => $"Disposing control '{control.Name}' ('{control.GetType().FullName}')");
                control.Dispose();
            }
        }
        public static nint GetSafeHandle(this Control control)
        {
            if (!control.IsDisposed && control.IsHandleCreated)
            {
                return control.Handle;
            }
            return IntPtr.Zero;
        }
    }
}
