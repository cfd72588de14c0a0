/*
 * Enumerates the download choices none, bitmap font and TrueType font, with the fixed values 0, 1
 * and 2.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
///<summary>
/// VisuTypeForDownload
///</summary>
[TypeGuid("{C67A7C7F-BF73-4433-84BF-F4B8A9B799F2}")]
	public enum VisuTypeForDownload {
		[ReleasedEnumMember]NoDownloadType	    = 0,
		[ReleasedEnumMember]BitmapFontDownload	= 1,
		[ReleasedEnumMember]TrueTypeFontDownload= 2,
	};
}
