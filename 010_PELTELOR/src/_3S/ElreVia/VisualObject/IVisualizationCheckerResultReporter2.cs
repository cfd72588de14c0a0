/*
 * Adds a callback for reporting found visualization element references to the checker result
 * reporter.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationCheckerResultReporter2 : IVisualizationCheckerResultReporter
	{
		void ElementFound(IVisualizationElementReference veref);
	}
}
