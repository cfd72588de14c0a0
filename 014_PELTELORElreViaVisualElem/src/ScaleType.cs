/*
 * Sets how an element scales: isotropic, anisotropic, fixed or scrollable, with values 0 to 3.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum ScaleType
	{
		[ReleasedEnumMember]
		Isotropic,
		[ReleasedEnumMember]
		Anisotropic,
		[ReleasedEnumMember]
		Fixed,
		[ReleasedEnumMember]
		Scrollable
	};
}
