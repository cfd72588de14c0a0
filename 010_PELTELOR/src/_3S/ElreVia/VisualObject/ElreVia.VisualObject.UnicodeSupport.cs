using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Enumeration of values determining a visualization setting for unicode support.
	/// </summary>
	[TypeGuid("{19611221-EBD3-4607-86D2-9822FBE84C30}")]
	public enum UnicodeSupport {
		/// <summary>
		/// The support of unicode should is undefined. In case of a target visu - this means that no user setting has
		/// overridden the default which is taken from the target definition (project setting dialog).
		/// </summary>
		[ReleasedEnumMember]Undefined = 0x0, 
		/// <summary>
		/// The support of unicode is enabled
		/// </summary>
		[ReleasedEnumMember]Enabled = 0x1, 
		/// <summary>
		/// The support of unicode is explicitly disabled
		/// </summary>
		[ReleasedEnumMember]Disabled = 0x2, 
	}
}
