using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	[ReleasedInterface]
	public interface IXYChartPropertiesPacketContainer
	{
		IXYChartPropertiesPacket Packet{ get; set; }
		IVisualElem Element{ get; set; }
	}
}
