namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface  IInputActionHasDeclaration2
	{
		IVariableToDeclare[] GetVariablesToDeclare(IVisualElem elem);
	}
}
