using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.VisualElem;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationInputActionExprementContext :
		IVisualizationElementExprementContext
	{
		int InputEventNr
		{
			get;
		}

		int InputActionNr
		{
			get;
		}
		byte SnippetTag
		{
			get;
		}
	}
}
