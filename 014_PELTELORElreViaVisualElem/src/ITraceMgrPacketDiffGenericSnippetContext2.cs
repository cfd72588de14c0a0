using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.ProjectCompare;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// A Diff Generic Snippet context that displays the content of a complete TraceMgr packet.
	/// </summary>
	/// <remarks>
	/// When change this class, then check whether applying the CRC aspects is necessary
	/// </remarks>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacketDiffGenericSnippetContext2 : ITraceMgrPacketDiffGenericSnippetContext
	{
		/// <summary>
		/// ElemID for the packet
		/// </summary>
		int ElemID
		{get; set; } // element index in element list of Trace
	}
}
