namespace PELTELOR.ElreVia.VisualElem
{
	using PELTELOR.ElreVia.Core.Objects;
	
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILegendDisplayerCreator : IVisualElemCreator, ISimpleRectangularElementCreator
	{
		ushort MaxNumberOfRows
		{
			get;
			set;
		}
	

		ushort MaxNumberOfColumns
		{
			get;
			set;
		}
	}
}
