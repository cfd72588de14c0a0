/*
 * Adds an availability overload that takes an input action condition, and a method that returns a
 * System.Type.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionFactory2 : IInputActionFactory
	{
		bool IsAvailable(IVisualElem elem, InputActionCondition condition, string stEvent);
		System.Type GetActionType();
	}
}
