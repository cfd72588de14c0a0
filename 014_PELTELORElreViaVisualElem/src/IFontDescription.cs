/*
 * Declares read-only font data: name, System.Drawing style, integer size, and a color typed as a
 * plain object.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDescription
	{
		string Name
		{
			get;
		}

		System.Drawing.FontStyle Style
		{
			get;
		}

		int Size
		{
			get;
		}

		object Color
		{
			get;
		}
	}
}
