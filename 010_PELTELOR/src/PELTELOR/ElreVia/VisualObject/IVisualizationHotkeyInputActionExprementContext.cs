using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.VisualElem;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationHotkeyInputActionExprementContext :
		IVisualizationExprementContext
	{
		long HotkeyId
		{
			get;
		}
		byte SnippetTag
		{
			get;
		}
	}
}
