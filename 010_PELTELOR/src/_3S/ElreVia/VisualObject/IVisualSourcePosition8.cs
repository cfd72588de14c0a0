using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	/// <summary>
	/// Interface for setting additional position information inside the format string of a range object (<see cref="IElementRange"/>).
	/// This position has to be derived from <see cref="IVisualSourcePosition"/> or any other derived interface.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualSourcePosition8 : IVisualSourcePosition7 {
		void SetVisuInputLine(int nLine);
		bool VisuBackground
		{
			get;
			set;
		}
		bool IsVisuBackgroundColor
		{
			get;
			set;
		}
		bool IsVisuBackgroundImage
		{
			get;
			set;
		}
	}
}
