// Stands in for the ElreVia IDE's API (_3S.ElreVia.PropertyView): types that the API parts name.
namespace _3S.ElreVia.PropertyView
{
	public interface IPropertyViewNode
	{
	}

	public class PropertyViewNode
	{
	}

	public class GradientView
	{
	}
}
