using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	/// <summary>
	/// An instance of this enumeration is used to determine, which type any given <see cref="IVisualObject">visualization property</see> has.
	/// By the term "usage type", the object is allowed to be used as a visualization, as a dialog or as a numeric keypad.
	/// </summary>
	public enum VisualUsageType : uint {
		/// <summary>
		/// The <see cref="IVisualObject">visualization property</see> is a visualization in the real sense.
		/// </summary>
		[ReleasedEnumMember]Visualization = 0,
		/// <summary>
		/// The <see cref="IVisualObject">visualization property</see> is a dialog that can be called by an visualization.
		/// </summary>
		[ReleasedEnumMember]Dialog = 1,
		/// <summary>
		/// The <see cref="IVisualObject">visualization property</see> is a numeric keypad.
		/// </summary>
		[ReleasedEnumMember]NumKeypad = 2
	}
}
