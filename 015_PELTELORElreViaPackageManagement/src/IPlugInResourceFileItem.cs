using System;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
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
