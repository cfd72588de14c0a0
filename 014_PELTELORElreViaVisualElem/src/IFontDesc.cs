namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDesc : PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		string Name
		{
			get;
			set;
		}
		
		float Size
		{
			get;
			set;
		}
	}

}
