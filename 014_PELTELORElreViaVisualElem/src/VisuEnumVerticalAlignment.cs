using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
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
