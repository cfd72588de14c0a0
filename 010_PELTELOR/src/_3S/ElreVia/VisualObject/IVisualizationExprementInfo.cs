/*
 * Describes a found exprement: the exprement itself, whether it was correctly typified, and an
 * optional message.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationExprementInfo
	{
		IExprement Exprement
		{
			get;
		}

		bool CorrectlyTypified
		{
			get;
		}

		IMessage OptionalMessage
		{
			get;
		}
	}
}
