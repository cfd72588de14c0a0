using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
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
