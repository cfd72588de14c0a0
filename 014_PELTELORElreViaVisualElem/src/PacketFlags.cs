/*
 * Bit flags stored as a UInt32 that combine with |. Zero means no bit is set.
 */
using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[Flags]
	[TypeGuid("{8B883827-26DA-454C-9D5D-A93F879C8F70}")]
	public enum PacketFlags : UInt32
	{
		[ReleasedEnumMember]
		NotInitialised = 0,
		[ReleasedEnumMember]
		Completet = 0x00000001,
		[ReleasedEnumMember]
		Autostart = 0x00000002,
		[ReleasedEnumMember]
		Condition = 0x00000004,
		/// <summary>
		/// The timestamp bits, 0x10 and 0x20, sit apart from the first three, which use bits 0x1 to
		/// 0x4.
		/// </summary>
		[ReleasedEnumMember]
		Timestamp_MS = 0x00000010,
		[ReleasedEnumMember]
		Timestamp_US = 0x00000020
	};
}
