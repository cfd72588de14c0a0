using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Possible values for the shadow effect
	/// </summary>
	public enum VisuEnumShadow
	{
		[ReleasedEnumMember]
		DEEPENED,
		[ReleasedEnumMember]
		NONE,
		[ReleasedEnumMember]
		RAISED
	}
}
