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
	public interface ITraceMgrPacketDiffGenericSnippetContext : IDiffGenericSnippetContext
	{
		/// <summary>
		/// The packet to display
		/// </summary>
		ITraceMgrPacket Packet
		{set; get;}

		/// <summary>
		/// Determines whether the packet's core data should be displayed
		/// </summary>
		/// <remarks>
		/// This data includes all data that is sent to the trend server (except variables)
		/// </remarks>
		bool ShowPacket
		{ get; set; } 

		/// <summary>
		/// Determines whether the packet's trigger settings should be displayed
		/// </summary>
		bool ShowTrigger
		{ get; set; } 

		/// <summary>
		/// Determines whether the packet's autostart settings should be displayed
		/// </summary>
		bool ShowAutostart
		{ get; set; } 

		/// <summary>
		/// Determines whether the packet's appearance settings should be displayed
		/// </summary>
		bool ShowAppearanceSettings
		{ get; set; } 

		/// <summary>
		/// Determines whether the packet's additional runtime buffer should be displayed (V3.3 new property)
		/// </summary>
		bool ShowAdditionalRuntimeBuffer
		{ get; set; } 

		/// <summary>
		/// Determines whether the packet's xaxis scale mode should be displayed (V3.5 new property)
		/// </summary>
		bool ShowXAxisScaleMode
		{ get; set; } 

		/// <summary>
		/// Determines whether the packet's fixed xaxis distance should be displayed (V3.5 new property)
		/// </summary>
		bool ShowXAxisFixedDistance 
		{ get; set; } 

	}
}
