/*
 * Forwards window operations to a possibly remote form wrapper through SafeInvoke, and clears the
 * inner wrapper once it is unreachable. After that, or when constructed with null, getters return
 * fixed defaults and setters and methods do nothing.
 */
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.FunctionTool.ElreVia
{
    public class RemoteWinFormWrapper : RemoteObjectWrapper, ICdsWinFormWrapper
    {
        private const string DefaultText = "ELREVIA";

        private const string DefaultCursor = "Default";

        private ICdsWinFormWrapper _winFormWrapper;

        public RemoteWinFormWrapper(ICdsWinFormWrapper winFormWrapper)
        {
            _winFormWrapper = winFormWrapper;
        }

        protected override void OnRemoteObjectUnreachable()
        {
            _winFormWrapper = null;
        }

        public string Cursor
        {
            // A cleared wrapper, a caught exception or a null remote value all fall back to
            // "Default".
            get => SafeInvoke(() => _winFormWrapper?.Cursor) ?? DefaultCursor;
            set => SafeInvoke(() =>
            {
                // The field is read once, so the null check and the assignment use the same
                // reference even if the field is cleared in between.
                var wrapper = _winFormWrapper;
                if (wrapper != null)
                {
                    wrapper.Cursor = value;
                }
            });
        }

        /// <summary>
        /// The lambda yields a nullable handle, so an unreachable wrapper or a caught exception
        /// gives a zero handle.
        /// </summary>
        public nint Handle => SafeInvoke(() => _winFormWrapper?.Handle) ?? new nint();

        public string Text
        {
            get => SafeInvoke(() => _winFormWrapper?.Text) ?? DefaultText;
            set => SafeInvoke(() =>
            {
                var wrapper = _winFormWrapper;
                if (wrapper != null)
                {
                    wrapper.Text = value;
                }
            });
        }

        public WindowState WindowState
        {
            get => SafeInvoke(() => _winFormWrapper?.WindowState) ?? new WindowState();
            set => SafeInvoke(() =>
            {
                var wrapper = _winFormWrapper;
                if (wrapper != null)
                {
                    wrapper.WindowState = value;
                }
            });
        }

        public void Activate() => SafeInvoke(() => _winFormWrapper?.Activate());

        public void BringToFront() => SafeInvoke(() => _winFormWrapper?.BringToFront());

        public void Close() => SafeInvoke(() => _winFormWrapper?.Close());

        public void Focus() => SafeInvoke(() => _winFormWrapper?.Focus());
    }
}
