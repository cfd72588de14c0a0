/*
 * Extends a profile item with two flags, one for a start menu link and one for a desktop link.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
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
