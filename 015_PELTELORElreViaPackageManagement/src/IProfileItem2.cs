using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="include" file="PackageManager/API/IProfileItem2.cs" path="doc/class[@name='IProfileItem2']/description/*"/>
	/// </summary>
	[ReleasedInterface]
	public interface IProfileItem2 : IProfileItem
	{
		bool CreateStartMenuLink { get; }
		bool CreateDesktopLink { get; }
	}
}
