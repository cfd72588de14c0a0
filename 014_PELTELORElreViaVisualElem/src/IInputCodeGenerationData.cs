namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputCodeGenerationData
	{
		IVisualElem Element
		{
			get;
		}

		long BasePosition
		{
			get;
		}
	}

}
