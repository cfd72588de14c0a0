// Stands in for the ElreVia IDE's API (_3S.ElreVia.VisualStyles): types that the API parts name.
namespace _3S.ElreVia.VisualStyles
{
	public interface IVisualizationStyle
	{
	}

	public interface IVisualizationStyleEntry
	{
	}
}
