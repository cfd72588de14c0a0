using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Collection of attributes of a visual type node
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeAttributes4 : ITypeNodeAttributes3
	{
		void AddAttribute (string attribute, string value);
	}
}
