using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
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
