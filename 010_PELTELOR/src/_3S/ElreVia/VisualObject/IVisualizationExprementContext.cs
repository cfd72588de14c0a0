using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationExprementContext
	{
	}
}
