/*
 * Adds a read-only string holding the type GUID of a dynamic member visibility checker.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IEnumValueInformation2 : _3S.ElreVia.VisualElem.IEnumValueInformation
	{
		string DynamicEnumMemberVisibilityCheckerTypeGuid
		{
			get;
		}
	}
}
