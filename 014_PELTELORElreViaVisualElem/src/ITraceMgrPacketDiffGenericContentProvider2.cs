using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// This interface can be used to obtain a trace packet of a trace visu element. 
	/// </summary>
	/// <remarks>
	/// This interface is implemented by the target visu object information object
	/// 
	/// When change this class, then check whether applying the CRC aspects is necessary
	/// </remarks>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacketDiffGenericContentProvider2 : ITraceMgrPacketDiffGenericContentProvider
	{
		/// <summary>
		/// Gets a packet out of a visu element list
		/// </summary>
		/// <param name="iElemID">Index of the element, where a track should be found</param>
		ITraceMgrPacket GetPacket(IObject modifiableObject, int iElemID);
	}
}
