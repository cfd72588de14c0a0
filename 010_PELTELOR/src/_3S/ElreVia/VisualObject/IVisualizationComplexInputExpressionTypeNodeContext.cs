/*
 * Describes the context of an exprement inside a complex input, given by the input name and a type
 * node ID.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationComplexInputExpressionTypeNodeContext : IVisualizationElementExprementContext
	{
		string ComplexInputName
		{
			get;
		}

		long TypeNodeId
		{
			get;
		}
	}
}
