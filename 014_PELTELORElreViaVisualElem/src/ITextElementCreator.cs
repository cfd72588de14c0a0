using System.Drawing;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface to create and modify elements containing text
	/// </summary>
	[ReleasedInterfaceAttribute]
	public partial interface ITextElementCreator
	{
		/// <summary>
		/// Text displayed on the element
		/// </summary>
		string Text
		{ get; set; }

		/// <summary>
		/// Tooltip for the element
		/// </summary>
		string Tooltip
		{ get;set; }

		/// <summary>
		/// Horizontal text alignment
		/// </summary>
		VisuEnumHorizontalAlignment HorizontalAlignment
		{ get; set; }

		/// <summary>
		/// Vertical text alignment
		/// </summary>
		VisuEnumVerticalAlignment VerticalAlignment
		{ get; set; }

		/// <summary>
		/// Sets the font for the text
		/// </summary>
		/// <param name="font">Font to use</param>
		/// <param name="color">Foreground color</param>
		void SetFont(Font font, Color color);
	}
}
