using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the possible isotropic types
	/// </summary>
	public enum VisuEnumIsotropicType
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
