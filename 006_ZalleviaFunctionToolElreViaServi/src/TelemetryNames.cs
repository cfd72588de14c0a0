/*
 * Holds the fixed usage-tracking event names as static read-only strings, so callers share one
 * value instead of repeating the literal text.
 */
namespace Zallevia.FunctionTool.ElreViaService
{
	/// <summary>
	/// This class is used to get rid of the unsafe magic string references 
	/// within the code. Instead an instance of this class can be used to
	/// access the telemetry names single location.
	/// This is the simplest approach to decouple the processes further.
	/// In the future you may consider a separate telemetry resource file
	/// or a config file with namespaces.
	/// </summary>
	public static class TelemetryNames
	{
		#region Fields
		/// <summary>
		/// Each value matches its field name; changing a value changes the recorded event name but
		/// not the code that refers to it.
		/// </summary>
		public static readonly string AddDevice       = "AddDevice";
		public static readonly string Delete          = "Delete";
		public static readonly string DeviceName      = "DeviceName";
		public static readonly string InsertDevice    = "InsertDevice";
		public static readonly string UpdateDevice    = "UpdateDevice";
		public static readonly string TopologyEditor  = "TopologyEditor";
		#endregion
	}
}
