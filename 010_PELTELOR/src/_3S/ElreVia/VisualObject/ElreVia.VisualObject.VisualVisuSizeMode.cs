using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	/// <summary>
	/// Enumeration to determine the visualization screen size setting for a <see cref="VisuClientDialog"/>.
	/// </summary>
	[TypeGuid("{34718B76-91F6-43de-8C65-B77E0B1EE621}")]
	public enum VisualVisuSizeMode: uint {
		/// <summary>
		/// The visualization size should be set automatically
		/// </summary>
		[ReleasedEnumMember]AutoDetect = 0,
		/// <summary>
		/// The visualization size should be set automatically using the screen background image's
		/// aspect ratio to determine the user visu size.
		/// </summary>
		[ReleasedEnumMember]AutoDetectWithBgImage = 1,
		/// <summary>
		/// The visualization size should be set manually
		/// </summary>
		[ReleasedEnumMember]Specified = 2
	}
}
