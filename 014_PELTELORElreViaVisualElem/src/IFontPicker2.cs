/*
 * Extends the font picker contract with a settable tooltip string.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontPicker2 : _3S.ElreVia.VisualElem.IFontPicker
	{
		string ToolTip
		{
			get;
			set;
		}
	}
}
