/*
 * Access levels for an element: operable, only visible or invisible, with values 0 to 2.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	[TypeGuid("{9B75D857-9B00-480D-869D-45426A67BC56}")]
	[StorageVersion("3.5.2.0")]
	public enum VisuAccessRightType
	{
		[ReleasedEnumMember]
		Operable,
		[ReleasedEnumMember]
		OnlyVisible,
		[ReleasedEnumMember]
		Invisible
	}
}
