using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.VisualElem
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
