using System.Drawing;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for the generation and/or modification of a spin control element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ISpinControlCreator : IVisualElemCreator, ISimpleRectangularElementCreator, IAnimatedElementCreator
	{
		/// <summary>
		/// Variable to bind the spin control
		/// </summary>
		string Variable
		{ get; set; }
		/// <summary>
		/// Number format of the displayed number
		/// </summary>
		string NumberFormat
		{ get; set; }
		/// <summary>
		/// Step size to increment or decrement the value of the variable
		/// </summary>
		string Interval
		{ get; set; }
		/// <summary>
		/// Minimum value of the spin control
		/// </summary>
		string MinValue
		{ get; set; }
		/// <summary>
		/// Maximum value of the spin control
		/// </summary>
		string MaxValue
		{ get; set; }
		/// <summary>
		/// Sets the font of the displayed value
		/// </summary>
		/// <param name="font">Font</param>
		/// <param name="color">Foreground color</param>
		void SetFont(Font font, Color color);
		/// <summary>
		/// Sets the font of the displayed value by using the specified font style
		/// </summary>
		/// <param name="styleFont">Named style font</param>
		void SetFont(INamedStyleFont styleFont);

        /// <summary>
        /// Expression if a toggle color should be triggered.
        /// </summary>
        string ToggleColorExpression
        { get; set; }
	}
}
