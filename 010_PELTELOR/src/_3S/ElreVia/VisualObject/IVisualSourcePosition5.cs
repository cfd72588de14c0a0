using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	/// <summary>
	/// Interface for setting additional position information inside the format-string of a range-object (IElementRange)
	/// This position has to be derived from IVisualSourcePosition or IVisualSourcePosition2.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualSourcePosition5 : IVisualSourcePosition4 {
		/// <summary>
		/// Value flag determing whether this position ist a General Position created by the Visualization Manager
		/// </summary>
		bool IsVisuManagerGeneralPosition {
			get;
			set;
		}

		/// <summary>
		/// Handle for an Element-Specific-Position which has to be set at an IElementSpecificUpdate position.
		/// Only valid, if IsVisuManagerGeneralPosition is set to true.
		/// </summary>
		ushort VisuManagerGeneralPosition {
			get;
			set;
		}
	}
}
