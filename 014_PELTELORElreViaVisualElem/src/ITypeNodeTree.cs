using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Node tree containing visual item information
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeTree
	{
		/// <summary>
		/// Tree name. This merely indicates which tree has been generated
		/// </summary>
		string Name
		{ get; }

		/// <summary>
		/// Array of type nodes that contain the visual information
		/// </summary>
		ITypeNode[] TypeNodes
		{ get; }

		/// <summary>
		///  Accept method for visitor consumption
		/// </summary>
		/// <param name="vis">Type node visitor</param>
		void Accept(ITypeNodeVisitor vis);

		/// <summary>
		/// Merges the NodeTree with another tree that was latest generated with a LanguageModel from the generator
		/// </summary>
		void MergeWithLanguageModel(ISignature signNewRoot);
	}
}
