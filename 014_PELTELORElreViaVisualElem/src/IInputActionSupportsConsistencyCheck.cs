/*
 * Checks an input event at a given action number and position, with a flag telling whether the
 * visualization is integrated.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionSupportsConsistencyCheck
	{
		IInputActionConsistencyCheckResult CheckConsistency(IInputEvent inputEvent, int iActionNr, long lPosition, bool bIntegratedVisualization);
	}
}
