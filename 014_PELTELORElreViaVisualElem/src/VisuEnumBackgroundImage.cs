using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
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
