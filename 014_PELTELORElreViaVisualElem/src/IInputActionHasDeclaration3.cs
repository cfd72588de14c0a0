/*
 * Returns the variables to declare, identified by project handle and owning object GUID plus an
 * optional element.
 */
using System;
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionHasDeclaration3
	{
		IVariableToDeclare[] GetVariablesToDeclare(int nProjectHandle, Guid gdOwningObject, IVisualElem optionalElem);
	}
}
