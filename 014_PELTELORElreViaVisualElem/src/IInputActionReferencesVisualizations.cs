namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionReferencesVisualizations
	{
		string[] ReferencedVisuNames
		{
			get;
		}
	}
}
