namespace PELTELOR.ElreVia.VisualElem
{
    [PELTELOR.ElreVia.Core.Components.ReleasedClass]
    public class VisualElementChanged2EventArgs : VisualElementChangedEventArgs
    {
        public VisualElementChanged2EventArgs(ITypeNode[] changedNodes, bool resizeOnly = false) : base(changedNodes)
        {
            ResizeOnly = resizeOnly;
        }

        public bool ResizeOnly { get; }
    }
}
