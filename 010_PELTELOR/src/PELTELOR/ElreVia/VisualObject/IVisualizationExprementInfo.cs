using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Core.Messages;

namespace PELTELOR.ElreVia.VisualObject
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
