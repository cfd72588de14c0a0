using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a packet to trace data
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacket
	{
		/// <summary>
		/// The name of the packet
		/// </summary>
		string PacketName
		{ get; set; }

		/// <summary>
		/// A comment for the packet
		/// </summary>
		string Comment
		{ get; set; }

		/// <summary>
		/// The name of the task of the packet
		/// </summary>
		string TaskName
		{ get; set; }

		/// <summary>
		/// The number of entries for the variables
		/// </summary>
		uint BufferEntries
		{ get; set; }

		/// <summary>
		/// Flags of the packet
		/// </summary>
		PacketFlags PacketFlags
		{ get; set; }

		/// <summary>
		/// The variable which triggers the recording
		/// </summary>
		string TriggerVariable
		{ get; set; }

		/// <summary>
		/// The trigger level
		/// </summary>
		string TriggerLevel
		{ get; set; }

		/// <summary>
		/// The trigger edge
		/// </summary>
		TriggerEdge TriggerEdge
		{ get; set; }

		/// <summary>
		/// Number of samples after the event
		/// </summary>
		uint PostTriggerSamples
		{ get; set; }

		/// <summary>
		/// Recording Condition
		/// </summary>
		string Condition
		{ get; set; }

		/// <summary>
		/// Variables of the packet
		/// </summary>
		ITraceMgrVariable[] Variables
		{ get; set; }

		/// <summary>
		/// Adds a variable to the packet
		/// </summary>
		/// <param name="variable">variable</param>
		void AddVariable(ITraceMgrVariable variable); 

		/// <summary>
		/// Removes a variable from the packet
		/// </summary>
		/// <param name="variable">variable</param>
		void RemoveVariable(ITraceMgrVariable variable); 

		/// <summary>
		/// Appearance settings or null if not configured
		/// </summary>
		IAppearanceSettings Appearance
		{ get; set; }

		/// <summary>
		/// Time duration in which the background is updated
		/// Will become obsolete and set in the host object configuration
		/// </summary>
		[System.Obsolete("This property is not used. Therefore the getter will return an arbitrary value")]
		int RefreshDuration
		{ get; set; }

		/// <summary>
		/// Number of cycles to wait before the next sample will be frabricated.
		/// </summary>
		uint EveryNCycles
		{ get; set; }

		/// <summary>
		/// buffer per variable
		/// </summary>
		uint BufferPerVariable
		{get; set;}

		/// <summary>
		/// Determines whether the buffer of the trendserver should overridden by the packets buffer
		/// </summary>
		[System.Obsolete("This property is not used. Therefore the getter will return an arbitrary value")]
		bool OverrideRTSBufferSize
		{ get; set;}

	}
}
