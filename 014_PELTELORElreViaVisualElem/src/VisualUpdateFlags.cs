/*
 * Bit values for IVisualElem.UpdateGraphic, one bit per request so they can be combined. Default
 * sets no bit.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Possible values for IVisualElem.UpdateGraphic param.
	/// </summary>
	public enum VisualUpdateFlags : uint
	{
		[ReleasedEnumMember]
		Default = 0x00000,
		[ReleasedEnumMember]
		TextIds =	0x00001,
		[ReleasedEnumMember]
		InvalidatePropertyView =	0x00002,
		[ReleasedEnumMember]
		InvalidateCachedDescription =	0x00004,
		/// <summary>
		/// Bit 0x8 names description and hashtable invalidation together and is separate from bit
		/// 0x4.
		/// </summary>
		[ReleasedEnumMember]
		InvalidateCachedDescriptionAndHashtables = 0x00008,
	}
}
