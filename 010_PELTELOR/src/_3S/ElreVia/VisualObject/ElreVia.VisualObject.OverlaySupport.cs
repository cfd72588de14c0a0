using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Enumeration of values determining the support of an overlay window.
	/// </summary>
	[TypeGuid("{05125339-DC8C-4673-B403-E21BEC548370}")]
	public enum OverlaySupport {
		/// <summary>
		/// The support of an overlay window is undefined. In case of a target visu - this means that no user setting has
		/// overridden the default which is taken from the target definition (project setting dialog).
		/// </summary>
		[ReleasedEnumMember]Undefined = 0x0, 
		/// <summary>
		/// The support of an overlay window is enabled
		/// </summary>
		[ReleasedEnumMember]Enabled = 0x1, 
		/// <summary>
		/// The support of an overlay window is explicitly disabled
		/// </summary>
		[ReleasedEnumMember]Disabled = 0x2, 
	};
}
