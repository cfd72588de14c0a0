namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
