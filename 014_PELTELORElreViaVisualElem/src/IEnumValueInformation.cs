namespace PELTELOR.ElreVia.VisualElem
{

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
