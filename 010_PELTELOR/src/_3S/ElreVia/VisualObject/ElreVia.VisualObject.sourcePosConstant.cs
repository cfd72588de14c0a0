using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	/// <summary>
	/// Class for defining constants inside the format string of a range object (<see cref="IElementRange"/>).
	/// </summary>
	[ReleasedClass]
	public static class sourcePosConstant {
		/// <summary>
		/// I has a special meaning in the debugger
		/// </summary>
		private const ushort ANIMATION_POSITION = 0;

		/// <summary>
		/// It has a special meaning in the debugger
		/// </summary>
		private const ushort BRING_TO_FOREGROUND_POSITION = 1;
	}
}
