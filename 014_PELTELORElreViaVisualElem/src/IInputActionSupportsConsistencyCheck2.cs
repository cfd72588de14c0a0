/*
 * Adds a consistency check against other input events, using the same action number and position
 * but no integration flag.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionSupportsConsistencyCheck2 : _3S.ElreVia.VisualElem.IInputActionSupportsConsistencyCheck
	{
		IInputActionConsistencyCheckResult CheckConsistencyWithOtherEvents(System.Collections.Generic.IEnumerable<IInputEvent> otherEvents, int iActionNr, long lPosition);
	}
}
