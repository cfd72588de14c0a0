namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDescription3 : PELTELOR.ElreVia.VisualElem.IFontDescription2
	{
		double DoubleFontSize
		{
			get;
			set;
		}
	}
}
