using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Enumeration determining the severity of a visualization element checking error
	/// </summary>
	[TypeGuid("{4952EE3C-8F36-46f5-ABAE-3BF6430AA461}")]
	public enum VisualErrorSeverity: uint {
		/// <summary>
		/// No error type has been set for an error.
		/// </summary>
		[ReleasedEnumMember]NotYetDefined = 0,
		/// <summary>
		/// A fatal error occurred with the given target visualization.
		/// Thus this target visualization MUST NOT be used.
		/// </summary>
		[ReleasedEnumMember]FatalError = 1,
		/// <summary>
		/// The error was error with the target visualization.
		/// </summary>
		[ReleasedEnumMember]Error = 2,
		/// <summary>
		/// The error was only warning, so it was no error.
		/// </summary>
		[ReleasedEnumMember]Warning = 4,
		/// <summary>
		/// The error is only an information concerning the target visualization.
		/// </summary>
		[ReleasedEnumMember]Information = 8,
		/// <summary>
		/// The error was a fatal error and is only to be reacted upon when the target-visualization is used with the compile-option "Generate target visualization files only"
		/// which generates the target-visualization files without loading the files to the CmpTrgVisuManager.
		/// </summary>
		[ReleasedEnumMember]ShowOnlyForTargetVisu = 16, 
	}
}
