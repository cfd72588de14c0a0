/*
 * Extends the changed-nodes event data with a ResizeOnly flag, which is false when the caller
 * omits it.
 */
namespace _3S.ElreVia.VisualElem
{
    [_3S.ElreVia.Core.Components.ReleasedClass]
    public class VisualElementChanged2EventArgs : VisualElementChangedEventArgs
    {
        public VisualElementChanged2EventArgs(ITypeNode[] changedNodes, bool resizeOnly = false) : base(changedNodes)
        {
            ResizeOnly = resizeOnly;
        }

        public bool ResizeOnly { get; }
    }
}
