using System.Collections;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Node interface for the visu type tree.
	/// Provide neccessary informations to built the node tree.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public partial interface ITypeNode : IEnumerable
	{
		/// <summary>
		/// The parent node
		/// </summary>
		ITypeNode Parent
		{ get; set; }
		/// <summary>
		/// Returns the child node at the given position of this node
		/// </summary>
		/// <param name="iPos">Position of the child node</param>
		ITypeNode GetChild(int iPos);
		/// <summary>
		/// Returns the number of child nodes of this node
		/// </summary>
		int ChildCount
		{ get; }
		/// <summary>
		/// Accept visitor
		/// </summary>
		/// <param name="vis">Type node visitor</param>
		void Accept(ITypeNodeVisitor vis);
		/// <summary>
		/// Type information
		/// </summary>
			ITypeNodeType Type
		{ get; }
		/// <summary>
		/// Name display in visual tree
		/// </summary>
					string Name
		{ get; }
		/// <summary>
		/// A collection of attributes
		/// </summary>
		ITypeNodeAttributes Attributes
		{ get; }
		/// <summary>
		/// Compare this and other node by path
		/// </summary>
		/// <param name="tnOther">The node to compare with</param>
		bool PathEquals(ITypeNode tnOther);
		/// <summary>
		/// Returns a reference to this node without its child nodes
		/// </summary>
				ITypeNode FlatCopy { get; }
		/// <summary>
		/// Gets an Id for this node
		/// </summary>
				short IdNumber { get; }
		/// <summary>
		/// Gets a CRC identification for this node
		/// </summary>
				long CRCIdNumber { get; }
		/// <summary>
		/// Gets the complete path up to the root node
		/// </summary>
		string CompletePath
		{ get; }
	}
}
