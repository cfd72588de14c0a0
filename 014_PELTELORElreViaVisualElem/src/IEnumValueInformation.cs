/*
 * Declares a read-only library identifier together with an array of enum values.
 */
namespace _3S.ElreVia.VisualElem
{

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IEnumValueInformation
	{
		string LibraryId
		{
			get;
		}
		
		IEnumValue[] EnumValues
		{
			get;
		}
	}

}
