using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualObject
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
