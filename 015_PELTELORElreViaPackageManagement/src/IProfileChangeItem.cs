/*
 * An item that requires a target profile and names a plug-in GUID and version.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IProfileChangeItem : IItem, IItemRequiresTargetProfile
	{
		Guid PlugInGuid { get; }
		Version Version { get; }
	}
}
