namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IEnumValueInformation2 : PELTELOR.ElreVia.VisualElem.IEnumValueInformation
	{
		string DynamicEnumMemberVisibilityCheckerTypeGuid
		{
			get;
		}
	}
}
