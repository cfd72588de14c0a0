using System;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPluginInfo
	{
		Guid PluginGuid { get; }
		Version PluginVersion { get; }
	}
}
