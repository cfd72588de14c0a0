/*
 * Lets a closing listener veto the close; Cancel always sets Canceled, but a null or empty reason
 * leaves any earlier reason in place.
 */
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class ClosingEventArgs : IClosingEventArgs
    {
        public bool Canceled { get; private set; }

        public string CancelReason { get; private set; }

        public void Cancel(string reason)
        {
            if (!string.IsNullOrEmpty(reason))
            {
                CancelReason = reason;
            }

            Canceled = true;
        }
    }
}
