namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IEnumValue2 : PELTELOR.ElreVia.VisualElem.IEnumValue
	{
		string VisibilityAttributeValue
		{
			get;
		}
	}
}
