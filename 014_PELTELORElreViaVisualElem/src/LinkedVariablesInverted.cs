using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Holds well-known linked variables, which have special meaning for Visual Elements.
	/// </summary>
	/// <remarks>Well-known linked variables currently include:<br/> 
	/// - <see cref="PlaceholderValue"/>.</remarks>
	[ReleasedClass]
	public static class LinkedVariablesInverted
	{
		/// <summary>
		/// String value for visualisation linked variable that can be replaced with toggling or tapping variable with inverted
		/// variable value.
		/// </summary>
		public const string PlaceholderValue = "<NOT toggle/tap variable>";
	}
}
