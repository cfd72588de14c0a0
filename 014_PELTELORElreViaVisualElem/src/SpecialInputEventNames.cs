using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Holds well-known special event names for special events (i.e. which do not correspond to common system input event names).
	/// </summary>
	[ReleasedClass]
	public static class SpecialInputEventNames
	{
		/// <summary>
		/// Key event, which can be triggered by hotkeys.
		/// </summary>
		public const string KeyEvent = "KeyEvent";
	}
}
