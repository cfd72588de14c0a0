using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Collection of attributes of a visual type node
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeAttributes2 : ITypeNodeAttributes
	{
		/// <summary>
		/// Determines whether a given attribute to this node exists
		/// </summary>
		/// <param name="ca">Desired standard attribute</param>
		/// <returns>True if the given attribute exists</returns>
		[Obsolete("This method is obsolete. Please use ITypeNodeAttributes3.HasAttribute instead")]
		bool HasAttribute(CommonAttributes ca, out bool bNoCommon);
	}
}
