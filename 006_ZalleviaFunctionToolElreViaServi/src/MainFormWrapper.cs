/*
 * Reaches into an IFrame9 frame by reflection. The constructor reads its private _menuHandler
 * field once, CreateContextMenu calls that handler's CreateContextMenu method, and the On...
 * methods forward view events to the frame's methods of the same name when IsMethodAvail finds
 * them.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class MainFormWrapper : ReflectBase<IFrame9>
    {
        /// <summary>
        /// Set once in the constructor. When reading the field fails or the field holds null,
        /// _menuHandlerTypeInfo stays null and _menuHandlerError keeps any exception.
        /// </summary>
        private readonly object _menuHandler;

        private readonly TypeInfo _menuHandlerTypeInfo;

        private readonly Exception _menuHandlerError;

        public MainFormWrapper(IFrame9 frame)
            : base(frame)
        {
            try
            {
                // If the field is missing, GetDeclaredField returns null and the GetValue call
                // then throws. That exception lands in the catch below and is kept for later.
                this._menuHandler = base.ObjTypeInfo.GetDeclaredField("_menuHandler").GetValue(this.Obj);
                this._menuHandlerTypeInfo = this._menuHandler?.GetType().GetTypeInfo();
            }
            catch (Exception ex)
            {
                this._menuHandlerError = ex;
            }
        }

        public ContextMenuStrip CreateContextMenu(Guid defaultCommandGuid, Guid[] additionalCommandGuids, ContextMenuFilterCallback filterCallback)
        {
            if (this._menuHandlerTypeInfo == null)
            {
                throw new InvalidOperationException("Menu handler is not available.", this._menuHandlerError);
            }
            // GetDeclaredMethod throws AmbiguousMatchException if the handler type declares more
            // than one CreateContextMenu. An exception raised inside the call arrives wrapped in a
            // TargetInvocationException.
            return (ContextMenuStrip)this._menuHandlerTypeInfo
            .GetDeclaredMethod("CreateContextMenu")
            .Invoke(this._menuHandler, new object[] { defaultCommandGuid, additionalCommandGuids, filterCallback });
        }

        public bool HasOnViewOpening()
        {
            return base.IsMethodAvail("OnViewOpening");
        }

        public bool HasOnViewOpened()
        {
            return base.IsMethodAvail("OnViewOpened");
        }

        public bool HasOnViewClosing()
        {
            return base.IsMethodAvail("OnViewClosing");
        }

        public bool HasOnViewClosed()
        {
            return base.IsMethodAvail("OnViewClosed");
        }

        public bool HasOnModalViewOpening()
        {
            return base.IsMethodAvail("OnModalViewOpening");
        }

        /// <summary>
        /// The frame's method may set Cancel on e, and the flag is read after the call. When the
        /// method is absent, the flag is returned unchanged.
        /// </summary>
        public bool OnViewOpening(ViewCancelEventArgs e)
        {
            if (this.HasOnViewOpening())
            {
                base.InvokeMethod("OnViewOpening", new object[2] { base.Obj, e });
            }
            return ((CancelEventArgs)e).Cancel;
        }

        public void OnViewOpened(ViewEventArgs e)
        {
            if (this.HasOnViewOpened())
            {
                base.InvokeMethod("OnViewOpened", new object[2] { base.Obj, e });
            }
        }

        public bool OnViewClosing(ViewCancelEventArgs e)
        {
            if (this.HasOnViewClosing())
            {
                base.InvokeMethod("OnViewClosing", new object[2] { base.Obj, e });
            }
            return ((CancelEventArgs)e).Cancel;
        }

        public void OnViewClosed(ViewEventArgs e)
        {
            if (this.HasOnViewClosed())
            {
                base.InvokeMethod("OnViewClosed", new object[2] { base.Obj, e });
            }
        }

        /// <summary>
        /// Unlike the other cancelling hooks, this one returns nothing, so callers must read
        /// e.Cancel themselves.
        /// </summary>
        public void OnModalViewOpening(ModalViewCancelEventArgs e)
        {
            if (this.HasOnModalViewOpening())
            {
                base.InvokeMethod("OnModalViewOpening", new object[2] { base.Obj, e });
            }
        }
    }
}
