namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionHasDeclaration4
	{
	   PELTELOR.ElreVia.VisualElem.IVariableToDeclare[] GetFbVariablesToDeclare(int nProjectHandle, System.Guid gdOwningObject, PELTELOR.ElreVia.VisualElem.IVisualElem optionalElem);
	}
}
