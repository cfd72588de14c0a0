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
	public static class LinkedVariables
	{
		/// <summary>
		/// String value for visualisation linked variable that can be replaced with toggling or tapping variable.
		/// </summary>
		public const string PlaceholderValue = "<toggle/tap variable>";
	}
}
