/*
 * Embeds a view's Windows Forms control in WPF through WindowsFormsHost. The constructor makes
 * sure the control has a handle, lets a container control inherit its scaling, and hooks focus and
 * mouse handlers on the control and each nested child. When the control's handle is destroyed,
 * those handlers are removed from the whole tree and the control is detached from the host.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using _3S.ElreVia.Core.Views;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;

namespace Zallevia.FunctionTool.ElreViaWPF
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public class ElreviaViewHost : WindowsFormsHost
    {
        private static readonly Log Logger = new(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IView _view;

        public ElreviaViewHost(IView view)
        {
            _view = view;
            var ctrl = view.Control;
            ctrl.Disposed += Control_Disposed;
            ctrl.HandleDestroyed += Control_HandleDestroyed;
            RegisterEvents(ctrl);
            
            if (!ctrl.IsHandleCreated)
            {
                ctrl.CreateControl();
            }

            if (ctrl is ContainerControl cnt)
            {
                // Inherit makes the container use its parent's scaling instead of scaling itself.
                cnt.AutoScaleMode = AutoScaleMode.Inherit;
            }

            Child = ctrl;
        }

        /// <summary>
        /// Recurses through Controls as the collection is at this moment, so children added later
        /// get no handlers and are not unhooked either.
        /// </summary>
        private void RegisterEvents(Control control)
        {
            control.GotFocus += Control_GotFocus;
            control.LostFocus += Control_LostFocus;

            control.MouseDown += Control_MouseDown;
            control.MouseUp += Control_MouseUp;

            foreach (Control child in control.Controls)
            {
                RegisterEvents(child);
            }
        }

        private void UnRegisterEvents(Control control)
        {
            control.GotFocus -= Control_GotFocus;
            control.LostFocus -= Control_LostFocus;

            control.MouseDown -= Control_MouseDown;
            control.MouseUp -= Control_MouseUp;

            foreach (Control child in control.Controls)
            {
                UnRegisterEvents(child);
            }
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            Frame frame = ElreVia.Singleton.Frame;
            _ = frame.ActiveView;
            _ = frame.GetFocusedControl();
        }

        private void Control_LostFocus(object sender, EventArgs e)
        {
            Frame frame = ElreVia.Singleton.Frame;
            _ = frame.ActiveView;
            _ = frame.GetFocusedControl();
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
        }
        
        private void Control_HandleDestroyed(object sender, EventArgs e)
        {
            var ctrl = (Control)sender;
            // The handler unhooks itself first, then strips the focus and mouse handlers from the
            // whole tree. Setting Child to null detaches the control from this host.
            ctrl.HandleDestroyed -= Control_HandleDestroyed;
            UnRegisterEvents(ctrl);
            
            Child = null;
        }
        
        private void Control_Disposed(object sender, EventArgs e)
        {
            var ctrl = (Control)sender;
            // Only this handler is removed here; the control and its other handlers are left as
            // they are.
            ctrl.Disposed -= Control_Disposed;
        }
    }
}
