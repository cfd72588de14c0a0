/*
 * Extends a path-based item with a second settable IPath, PathX64, next to the inherited Path.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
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
