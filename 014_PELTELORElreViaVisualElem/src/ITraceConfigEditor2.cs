using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Editor for the configuration of the trace
	/// </summary>
	/// <remarks>The editor will take ownership over the ObjectConfiguration</remarks>
	[ReleasedInterfaceAttribute]
	public interface ITraceConfigEditor2 : ITraceConfigEditor
	{
		/// <summary>
		/// gets the packet with the changes.
		/// Can also be accessed immediately after initialization with the original packet. In this case changes may be submitted by the editor using the OnDirtyMark.
		/// </summary>
		ITraceMgrPacket ModifiedPacket
		{ get; }

		/// <summary>
		/// This method is a cleanup method, that is called before the editor window is closed.
		/// </summary>
		void BeforeClose();
	}
}
