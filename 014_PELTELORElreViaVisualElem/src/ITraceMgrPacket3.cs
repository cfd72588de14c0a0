using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacket3 : ITraceMgrPacket2
	{
		ITraceMgrPacket CreateDefaultInstance();
	}
}
