/*
 * Extends exprement info for placeholders with the positions that get replaced and the exprement
 * that was replaced.
 */
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject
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
