/*
 * Declares a legend display creator with a simple rectangle position and unsigned 16-bit limits
 * for the numbers of rows and columns.
 */
namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.Core.Objects;
	
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
