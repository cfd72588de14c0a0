/*
 * Extends the enum value contract with a read-only visibility attribute string.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IEnumValue2 : _3S.ElreVia.VisualElem.IEnumValue
	{
		string VisibilityAttributeValue
		{
			get;
		}
	}
}
