using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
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
