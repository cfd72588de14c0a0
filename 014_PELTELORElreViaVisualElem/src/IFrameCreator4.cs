namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFrameCreator4 : PELTELOR.ElreVia.VisualElem.IFrameCreator3, PELTELOR.ElreVia.VisualElem.IFrameCreator2, IFrameCreator
	{
		void SetVisualizationParameter(int iIndex, string stParameterName, string stValue);
	}
}
