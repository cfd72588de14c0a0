/*
 * Carries the array of changed type nodes for a visual element change event; the reference is
 * stored and returned as given, possibly null.
 */
using System;

namespace _3S.ElreVia.VisualElem
{
    [_3S.ElreVia.Core.Components.ReleasedClass]
    public class VisualElementChangedEventArgs : EventArgs
    {
        public VisualElementChangedEventArgs(ITypeNode[] changedNodes)
        {
            m_ChangedNodes = changedNodes;
        }

        public ITypeNode[] ChangedNodes
        {
            get { return m_ChangedNodes; }
        }

        private ITypeNode[] m_ChangedNodes = null;
    }
}
