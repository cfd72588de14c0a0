/*
 * Creates named style colors from a color and a canonical name, and named style fonts from an
 * entry name, font data and a color object.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleElementFactory
	{
		INamedStyleColor CreateColorInstance(Color c, string stCanonicalName);
		INamedStyleFont CreateFontInstance(string stStyleEntryName, string stFontName, int iFontSize, FontStyle fontStyle, Object color);
	}
}
