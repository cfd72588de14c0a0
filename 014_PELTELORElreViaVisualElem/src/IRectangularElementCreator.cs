namespace _3S.ElreVia.VisualElem
{
	using System.Drawing;

	/// <summary>
	/// Interface mit dem die Position eines rechteckigen VisualElements beim Erstellen
	/// festgelegt wird. Schnittstellenspezifisch für einen IVisualElemCreator.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public partial interface IRectangularElementCreator 
	{
		/// <summary>
		/// Setzt die Position des rechteckigen Elements auf die angegebenen Koordinaten.
		/// </summary>
		Rectangle Position
		{
			get;
			set;
		}

		Point Center
		{
			get;
			set;
		}
	}
}
