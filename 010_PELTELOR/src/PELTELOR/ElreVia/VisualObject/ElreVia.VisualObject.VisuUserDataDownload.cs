using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualObject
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
