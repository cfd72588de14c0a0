/*
 * Chooses how a curve's area is filled: not at all, half or full, with implicit values 0 to 2.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedEnum]
	[TypeGuid("{404AC8E9-13D7-4f85-84BD-62DFB20F5590}")]
	[StorageVersion("3.5.2.0")]
	public enum EXYCurveFillingType
	{
		[ReleasedEnumMember]
		CURVEAREAFILLING_NONE,
		[ReleasedEnumMember]
		CURVEAREAFILLING_HALF,
		[ReleasedEnumMember]
		CURVEAREAFILLING_FULL
	}
}
