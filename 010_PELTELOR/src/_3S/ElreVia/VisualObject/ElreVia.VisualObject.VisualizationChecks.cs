using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Enumeration to configure a visualization checker
	/// </summary>
	[Flags]
	public enum VisualizationChecks : ulong {
		/// <summary>
		/// No checks should be done. All errors/information are to be suppressed.
		/// </summary>
		[ReleasedEnumMember]DontGenerateErrors = 0,

		/// <summary>
		/// A non-constant array access has been detected
		/// </summary>
		[ReleasedEnumMember]NonConstantArrayAccess = 1 << 0,
		/// <summary>
		/// A pointer expression has been detected.
		/// </summary>
		[ReleasedEnumMember]PointerUsed = 1 << 1,
		/// <summary>
		/// A reference expression has been detected.
		/// </summary>
		[ReleasedEnumMember]ReferenceUsed = 1 << 2,
		/// <summary>
		/// A call expression has been detected.
		/// </summary>
		[ReleasedEnumMember]CallUsed = 1 << 3,
		/// <summary>
		/// A direct address access has been detected.
		/// </summary>
		[ReleasedEnumMember]DirectAddressUsed = 1 << 4,
		/// <summary>
		/// There was a library/template value detected that does not point to a global address.
		/// </summary>
		[ReleasedEnumMember]LibraryGlobalVariablesUsed = 1 << 5,
		/// <summary>
		/// The visualization contains an alarm element.
		/// </summary>
		[ReleasedEnumMember]AlarmElementUsed = 1 << 6,

		/// <summary>
		/// All checks should be done.
		/// </summary>
		[ReleasedEnumMember]All = ulong.MaxValue
	}
}
