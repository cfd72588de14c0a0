/*
 * Returns function block variables to declare and takes the same project handle, owning object and
 * optional element arguments.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionHasDeclaration4
	{
	   _3S.ElreVia.VisualElem.IVariableToDeclare[] GetFbVariablesToDeclare(int nProjectHandle, System.Guid gdOwningObject, _3S.ElreVia.VisualElem.IVisualElem optionalElem);
	}
}
