/*
 * Declares read-only access to an enum value's name and display text identifier.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IEnumValue
	{
		string ValueName
		{
			get;
		}
		
		string DisplayTextId
		{
			get;
		}
	}

}
