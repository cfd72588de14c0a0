/*
 * A resource file item, and so tied to a culture through IResourceFileItem, that also names a
 * plug-in by GUID and carries a version.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="include" file="PackageManager/API/IPlugInResourceFileItem.cs" path="doc/class[@name='IPlugInResourceFileItem']/description/*"/>
	/// </summary>
	[ReleasedInterface]
	public interface IPlugInResourceFileItem : IResourceFileItem
	{
		Guid PlugInGuid { get; }
		Version Version { get; }
	}
}
