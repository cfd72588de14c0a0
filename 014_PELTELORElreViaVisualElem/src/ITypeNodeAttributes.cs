using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Collection of attributes of a visual type node
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeAttributes
	{
		/// <summary>
		/// Determines whether a given attribute to this node exists
		/// </summary>
		/// <param name="stAttr">The attribute of the desired value</param>
		/// <returns>True if the given attribute name exists</returns>
		bool HasAttribute(string stAttr);

		/// <summary>
		/// Gets the value of the attribute with the given name
		/// </summary>
		/// <param name="stAttr">Attribute name</param>
		/// <returns>The value of the attribute</returns>
		string GetAttributeValue(string stAttr);
	}
}
