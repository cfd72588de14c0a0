namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionHasCodeOncePerVisualization
	{
		string GenerateSTCodeOncePerVisu();
	}
}
