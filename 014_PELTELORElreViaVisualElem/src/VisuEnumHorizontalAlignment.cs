using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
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
