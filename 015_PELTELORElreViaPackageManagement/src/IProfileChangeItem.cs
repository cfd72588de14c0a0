using System;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IProfileChangeItem : IItem, IItemRequiresTargetProfile
	{
		Guid PlugInGuid { get; }
		Version Version { get; }
	}
}
