using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the enum of horizontal alignment.
	/// </summary>
	public enum VisuEnumHorizontalAlignment
	{
		[ReleasedEnumMember]
		LEFT,
		[ReleasedEnumMember]
		HCENTER,
		[ReleasedEnumMember]
		RIGHT
	}
}
