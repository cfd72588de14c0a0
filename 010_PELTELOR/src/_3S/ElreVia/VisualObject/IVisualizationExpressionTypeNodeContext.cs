/*
 * Extends an element exprement context with the ID of a type node.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationExpressionTypeNodeContext :
		IVisualizationElementExprementContext
	{
		long TypeNodeId
		{
			get;
		}
	}
}
