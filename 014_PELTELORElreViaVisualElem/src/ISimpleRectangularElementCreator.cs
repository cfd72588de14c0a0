namespace _3S.ElreVia.VisualElem
{
	using System.Drawing;

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public partial interface ISimpleRectangularElementCreator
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
