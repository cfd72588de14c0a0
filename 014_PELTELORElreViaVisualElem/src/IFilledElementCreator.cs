namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFilledElementCreator
	{
		VisuEnumBrushStyle FillAttributes
		{
			get;
			set;
		}
	}
}
