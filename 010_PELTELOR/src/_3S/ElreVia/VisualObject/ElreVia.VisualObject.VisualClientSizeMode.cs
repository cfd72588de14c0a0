using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	/// <summary>
	/// Indicates in which way the <see cref="VisuClientDialog"/> should be sized.
	/// </summary>
	[TypeGuid("{C37FE731-4F69-4d98-82FE-4F9AEFBE200D}")]
	public enum VisualClientSizeMode: uint {
		/// <summary>
		/// Determine the size of the client dialog automatically
		/// </summary>
		[ReleasedEnumMember]AutoDetect = 0,
		/// <summary>
		/// The <see cref="VisuClientDialog"/> has a specified size.
		/// </summary>
		[ReleasedEnumMember]Specified = 1
	}
}
