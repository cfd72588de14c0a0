namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionSupportsConsistencyCheck2 : PELTELOR.ElreVia.VisualElem.IInputActionSupportsConsistencyCheck
	{
		IInputActionConsistencyCheckResult CheckConsistencyWithOtherEvents(System.Collections.Generic.IEnumerable<IInputEvent> otherEvents, int iActionNr, long lPosition);
	}
}
