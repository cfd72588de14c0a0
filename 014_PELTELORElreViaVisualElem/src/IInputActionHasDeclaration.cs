/*
 * Returns a declaration snippet string for the given visual element.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionHasDeclaration
	{
		string GenerateDeclarationSnippet(IVisualElem elem);
	}
}
