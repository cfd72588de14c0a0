using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Enumeration of values determining the seconds unit of a timeout.
	/// </summary>
	[TypeGuid("{58D66555-1558-40F4-A380-3A4EA48199C6}"), StorageVersion("3.5.2.0")]
	public enum TimeUnit {
		/// <summary>
		/// Second should be used as time base of the timeout.
		/// </summary>
		[ReleasedEnumMember]Second = 0,
		/// <summary>
		/// Minute should be used as time base of the timeout.
		/// </summary>
		[ReleasedEnumMember]Minute = 0x1,
		/// <summary>
		/// Hour should be used as time base of the timeout.
		/// </summary>
		[ReleasedEnumMember]Hour = 0x2,
		/// <summary>
		/// No time base should be used (time base is undefined).
		/// </summary>
		[ReleasedEnumMember]None = 0x3
	}
}
