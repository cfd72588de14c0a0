/*
 * Declares the callbacks a checker reports to: one for a found exprement with its context, and one
 * for a message.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationCheckerResultReporter
	{
		void ExprementFound(IVisualizationExprementInfo expr, IVisualizationExprementContext ctx);

		void MessageNotification(IMessage msg);
	}
}
