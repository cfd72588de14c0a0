/*
 * Identifies a plug-in by its GUID and its version.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPluginInfo
	{
		Guid PluginGuid { get; }
		Version PluginVersion { get; }
	}
}
