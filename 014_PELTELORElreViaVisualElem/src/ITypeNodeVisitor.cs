using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Visitor interface that provides visiting methods for visual type nodes
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeVisitor
	{
		/// <summary>
		/// Visits a structured typed node
		/// </summary>
		void visit(IStructuredTypeNode node);

		/// <summary>
		/// Visits an array node
		/// </summary>
		void visit(IArrayTypeNode node);

		/// <summary>
		/// Visits a pointer node
		/// </summary>
		void visit(IPointerTypeNode node);

		/// <summary>
		/// Visits a basic node
		/// </summary>
		void visit(IBasicTypeNode node);

		/// <summary>
		/// Visits a dynamic array node
		/// </summary>
		void visit(IDynamicArrayNode node);

		/// <summary>
		/// Visits a visualization node
		/// </summary>
		void visit(IVisualizationNode node);

	}
}
