using System.Collections;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Node containing static structured visualization data. 
	/// This node type will replace _3S.ElreVia.CmpVisualization.CVClassNode in the object assistant property page.
	/// In addition, this node is also used for the tree for visualization element member enabling.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IStructuredTypeNode : ITypeNode, IEnumerable
	{
		/// <summary>
		/// Indicates if this structured type is an animation FB. Used for the point list dialog.
		/// </summary>
		bool IsAnimationFb
		{ get; }
	}
}
