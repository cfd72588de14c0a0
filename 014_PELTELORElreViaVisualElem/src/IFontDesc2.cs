namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDesc2 : PELTELOR.ElreVia.VisualElem.IFontDesc, PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		uint Flags
		{
			get;
			set;
		}
	}
}
