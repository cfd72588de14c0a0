namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontPicker2 : PELTELOR.ElreVia.VisualElem.IFontPicker
	{
		string ToolTip
		{
			get;
			set;
		}
	}
}
