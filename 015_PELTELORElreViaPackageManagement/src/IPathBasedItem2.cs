using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="include" file="PackageManager/API/IPathBasedItem2.cs" path="doc/class[@name='IPathBasedItem2']/description/*"/>
	/// </summary>
	[ReleasedInterface]
	public interface IPathBasedItem2 : IPathBasedItem
	{
		IPath PathX64 { get; set; }
	}
}
