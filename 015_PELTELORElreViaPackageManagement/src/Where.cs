/*
 * Placement choices for IPopupInsertionPosition: first, last, or before or after a reference
 * point.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	public enum Where
	{
		[ReleasedEnumMember]
		First,
		[ReleasedEnumMember]
		Last,
		[ReleasedEnumMember]
		Before, 
		[ReleasedEnumMember]
		After
	}
}
