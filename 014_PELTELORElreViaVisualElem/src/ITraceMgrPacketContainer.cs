using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// This interfaces serves as an exchange interfaces between the packet diff provider and the generic snippet context
	/// </summary>
	/// <remarks>
	/// When change this class, then check whether applying the CRC aspects is necessary
	/// </remarks>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacketContainer
	{
		/// <summary>
		/// A packet
		/// </summary>
		ITraceMgrPacket Packet 
		{ get; set; }

		/// <summary>
		/// the element, containing the packet
		/// </summary>
		IVisualElem Element 
		{ get; set; }

	}
}
