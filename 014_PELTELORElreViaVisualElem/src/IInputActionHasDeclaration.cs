namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionHasDeclaration
	{
		string GenerateDeclarationSnippet(IVisualElem elem);
	}
}
