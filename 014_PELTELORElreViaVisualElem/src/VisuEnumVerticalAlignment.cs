using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the enum of vertical alignment.
	/// </summary>
	public enum VisuEnumVerticalAlignment
	{
		[ReleasedEnumMember]
		TOP,
		[ReleasedEnumMember]
		VCENTER,
		[ReleasedEnumMember]
		BOTTOM
	}
}
