using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Device;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationTargetProperties3 : IVisualizationTargetProperties2
	{
		IAvailableHotkeysProvider AvailableHotkeysByDeviceId(IDeviceIdentification deviceId);
	}
}
