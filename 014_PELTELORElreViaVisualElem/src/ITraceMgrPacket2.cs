using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a packet to trace data
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacket2 : ITraceMgrPacket
	{
		/// <summary>
		/// Additional runtime buffer in milliseconds.
		/// </summary>
		uint AdditionalRuntimeBufferForNMilliseconds
		{ get; set; }
	}
}
