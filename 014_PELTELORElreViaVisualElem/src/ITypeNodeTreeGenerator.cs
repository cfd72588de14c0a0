using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;

namespace PELTELOR.ElreVia.VisualElem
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
