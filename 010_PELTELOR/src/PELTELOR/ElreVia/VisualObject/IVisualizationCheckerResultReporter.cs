using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Messages;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationCheckerResultReporter
	{
		void ExprementFound(IVisualizationExprementInfo expr, IVisualizationExprementContext ctx);

		void MessageNotification(IMessage msg);
	}
}
