using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the possible isotropic types
	/// </summary>
	public enum VisuEnumIsotropicTypeExtended
	{
		[ReleasedEnumMember]
		ISOTROPIC,
		[ReleasedEnumMember]
		ANISOTROPIC,
		[ReleasedEnumMember]
		FIXED,
		[ReleasedEnumMember]
		SCROLLABLE			// Element should be scrollable

	}
}
