using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.VisualStyles;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for the <b>StyleColorSelectionControl</b> which represents the Color Selection Button to choose a specified style color.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IStyleColorSelectionControl
	{
		/// <summary>
		/// The owning window is important to be able to correctly show the visualization style editor
		/// </summary>
		IWin32Window OwningWindow
		{ set; }

		/// <summary>
		/// Sets the available style colors for the style color selection control
		/// </summary>
		/// <param name="styleColors">The style color collection</param>
		void SetStyleColors(ICollection<IVisualizationStyleEntry> styleColors);

		/// <summary>
		/// Gets the <see cref="_3S.ElreVia.VisualElem.INamedStyleColor"/> selected in the StyleColorSelectionControl.
		/// </summary>
		INamedStyleColor SelectedNamedColor
		{ get; }

		/// <summary>
		/// Selects the specified named color.
		/// </summary>
		/// <param name="color">Name of the color identifier, or the index of the color in the available colors list (in case the name is empty).</param>
		/// <param name="iColor">Color of the color.</param>
		void SetSelectedNamedColor(INamedStyleColor color, int iColor);

		/// <summary>
		/// The selected color has changed.
		/// </summary>
		event EventHandler SelectedColorChanged;
	}
}
