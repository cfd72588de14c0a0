namespace PELTELOR.ElreVia.VisualElem
{
	using System.Drawing;

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISimpleRectangularElementCreator
	{
		/// <summary>
		/// Setzt die Position des einfachen Rechtecks auf die angegebenen Koordinaten.
		/// </summary>
		Rectangle Position
		{
            get;
            set;
		}
	}
}
