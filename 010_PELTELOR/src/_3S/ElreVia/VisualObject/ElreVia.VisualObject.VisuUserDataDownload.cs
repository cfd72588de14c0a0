/*
 * Enumerates three choices for downloading user data: always (0), never (1) or ask (2).
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
///<summary>
/// VisuUserDataDownload
///</summary>
	public enum VisuUserDataDownload {
		[ReleasedEnumMember]Always	= 0,
		[ReleasedEnumMember]Never   = 1,
		[ReleasedEnumMember]Ask   = 2,
	}
}
