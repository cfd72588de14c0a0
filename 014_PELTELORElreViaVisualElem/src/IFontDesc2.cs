/*
 * Extends the font descriptor with a settable unsigned flags value and keeps the same archivable,
 * cloneable and comparable base contracts.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontDesc2 : _3S.ElreVia.VisualElem.IFontDesc, _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		uint Flags
		{
			get;
			set;
		}
	}
}
