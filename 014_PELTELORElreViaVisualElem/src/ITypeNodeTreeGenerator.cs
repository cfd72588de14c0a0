using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Generic node tree generator interface
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeTreeGenerator
	{
		/// <summary>
		/// Generates a node tree 
		/// </summary>
		ITypeNodeTree Generate(ISignature sign);
	}
}
