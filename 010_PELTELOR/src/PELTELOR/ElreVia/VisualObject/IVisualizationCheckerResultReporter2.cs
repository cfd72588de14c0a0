using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Messages;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationCheckerResultReporter2 : IVisualizationCheckerResultReporter
	{
		void ElementFound(IVisualizationElementReference veref);
	}
}
