/*
 * Flag values for painting before, after or instead of the paint commands. Normal sets none of
 * them.
 */
using _3S.ElreVia.Core.Components;
using System;

namespace _3S.ElreVia.VisualElem
{
	[Flags]
	public enum SpecialPaintMode
	{
		[ReleasedEnumMember]
		Normal=0,
		[ReleasedEnumMember]
		BeforePaintCommands=0x1,
		[ReleasedEnumMember]
		AfterPaintCommands=0x2,
		[ReleasedEnumMember]
		InsteadPaintCommands=0x4,
	}
}
