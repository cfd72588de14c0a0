using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;


namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the background image style for x-axis and y-axis
	/// </summary>
	[ReleasedEnum]
	[TypeGuid("{FFAB70A3-AD80-42ef-BA9D-D1E69705E1C2}")]
	[StorageVersion("3.5.10.0")]
	public enum EXYBackgroundImageStyle
	{
		[ReleasedEnumMember]
		BIS_ScaleToFit = 0,
		[ReleasedEnumMember]
		BIS_ResizeElementToMatchImage,
		[ReleasedEnumMember]
		BIS_CropAndCenter,
		[ReleasedEnumMember]
		BIS_EveryTimeTheSame
	}
}
