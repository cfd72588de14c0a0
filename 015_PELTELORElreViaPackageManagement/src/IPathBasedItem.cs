/*
 * A package design entity located by a settable IPath, with a PathChanged event whose handler
 * receives PathChangedEventArgs.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="include" file="PackageManager/API/IPathBasedItem.cs" path="doc/class[@name='IPathBasedItem']/description/*"/>
	/// </summary>
	[ReleasedInterface]
	public interface IPathBasedItem : IPackageDesignEntity
	{
		event PathChangedEventHandler PathChanged;
	
		IPath Path { get; set; }
	}

}
