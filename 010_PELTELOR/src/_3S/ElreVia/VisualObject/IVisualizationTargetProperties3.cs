/*
 * Adds a lookup of the available hotkeys for a given device identification to the target
 * properties.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationTargetProperties3 : IVisualizationTargetProperties2
	{
		IAvailableHotkeysProvider AvailableHotkeysByDeviceId(IDeviceIdentification deviceId);
	}
}
