/*
 * Combines the earlier frame creator contracts and allows a visualization parameter to be set by
 * index rather than by name.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFrameCreator4 : _3S.ElreVia.VisualElem.IFrameCreator3, _3S.ElreVia.VisualElem.IFrameCreator2, IFrameCreator
	{
		void SetVisualizationParameter(int iIndex, string stParameterName, string stValue);
	}
}
