/*
 * Adds a boolean check for compatibility with an existing sequence of input actions.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionFactory3 : IInputActionFactory2
	{
		bool IsCompatibleWith(System.Collections.Generic.IEnumerable<IInputAction> inputActions);
	}
}
