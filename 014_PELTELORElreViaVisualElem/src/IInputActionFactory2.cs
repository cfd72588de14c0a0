namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionFactory2 : IInputActionFactory
	{
		bool IsAvailable(IVisualElem elem, InputActionCondition condition, string stEvent);
		System.Type GetActionType();
	}
}
