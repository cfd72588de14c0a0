using System.Collections.Generic;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Core.Messages;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationPlaceholderExprementInfo :
		IVisualizationExprementInfo
	{
		ICollection<long> ReplacePositions
		{
			get;
		}

		IExprement ReplacedExprement
		{
			get;
		}
	}
}
