/*
 * Returns the variables an input action needs declared for an element.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface  IInputActionHasDeclaration2
	{
		IVariableToDeclare[] GetVariablesToDeclare(IVisualElem elem);
	}
}
