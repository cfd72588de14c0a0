/*
 * Adds a readable and writable double-precision font size next to the integer one.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDescription3 : _3S.ElreVia.VisualElem.IFontDescription2
	{
		double DoubleFontSize
		{
			get;
			set;
		}
	}
}
