/*
 * Lists a packet's background fill choices, with fixed numeric values so stored settings keep
 * their meaning.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the background type for packet(BACKTYPE_PLAIN, BACKTYPE_GRADIENT, BACKTYPE_TWO_GRADIENTS).
	/// </summary>
	[ReleasedEnum]
	[TypeGuid("{00F13F19-1C4D-4a3f-955C-D45B948486F0}")]
	[StorageVersion("3.5.10.0")]
	public enum EXYBackgroundType
	{
		[ReleasedEnumMember]
		BACKTYPE_PLAIN = 0,
		[ReleasedEnumMember]
		BACKTYPE_GRADIENT = 1,
		/// <summary>
		/// Packets can combine two gradients, while the axis background enum has no such member.
		/// </summary>
		[ReleasedEnumMember]
		BACKTYPE_TWO_GRADIENTS = 2,
		[ReleasedEnumMember]
		BACKTYPE_IMAGE = 3
	}
}
