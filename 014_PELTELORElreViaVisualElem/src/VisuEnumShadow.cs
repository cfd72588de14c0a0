using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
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
