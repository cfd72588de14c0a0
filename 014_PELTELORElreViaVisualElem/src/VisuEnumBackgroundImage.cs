using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the possible colors for background image.
	/// </summary>
	public enum VisuEnumBackgroundImage
	{
		[ReleasedEnumMember]
		Yellow,
		[ReleasedEnumMember]
		Red,
		[ReleasedEnumMember]
		Green,
		[ReleasedEnumMember]
		Blue,
		[ReleasedEnumMember]
		Gray
	}
}
