using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Node tree generator interface that allows a call with enhanced parameters
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeTreeGenerator2 : ITypeNodeTreeGenerator
	{
		/// <summary>
		/// Generates a node tree 
		/// </summary>
		ITypeNodeTree Generate(ISignature sign , ISignatureProvider signProvider, IElementIdProvider elementIdProvider);
	}
}
