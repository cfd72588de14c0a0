using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Collection of attributes of a visual type node
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeAttributes3 : ITypeNodeAttributes2
	{
		/// <summary>
		/// Determines whether a given attribute to this node exists
		/// </summary>
		/// <param name="ca">Desired standard attribute</param>
		/// <returns>True if the given attribute exists</returns>
		bool HasAttribute(CommonAttributes ca, uint currentLanguageModelVersion, out bool bNoCommon);
	}
}
