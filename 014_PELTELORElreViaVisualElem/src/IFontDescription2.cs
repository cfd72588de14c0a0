/*
 * Adds setters to the read-only font description, one for the color and one for name, style and
 * size together.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDescription2 : IFontDescription 
	{
		void SetColor(object objColor);
		
		void SetFontProperties(string stFontName, System.Drawing.FontStyle fontstyle, int iFontSize);
	}
}
