using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.VisualElem;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationTraceVariableExperimentContext :
		IVisualizationExprementContext
	{
		EEditorPosition Position
		{
			get;
		}
	}
}
