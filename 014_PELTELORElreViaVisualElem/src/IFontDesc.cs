/*
 * Declares a font descriptor with a settable name and float size that is also archivable,
 * cloneable and comparable through its base interfaces.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDesc : _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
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
