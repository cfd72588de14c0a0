using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a packet to trace data
	/// </summary>
	/// <remarks>
	/// When change this class, then check whether applying the CRC aspects is necessary
	/// </remarks>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacket4 : ITraceMgrPacket3
	{
		/// <summary>
		/// Gets a new instance of a packet with all modifications
		/// </summary>
		ITraceMgrPacket GetDeepCopy(ITraceMgrPacket source);
	}
}
