// Stands in for the ElreVia IDE's API (_3S.ElreVia.LanguageModelUtilities): types that the API parts name.
namespace _3S.ElreVia.LanguageModelUtilities
{
	public interface ICrossReferenceNode
	{
	}

	public interface ICrossRefCollection
	{
	}

	public class SearchableTextBlock
	{
	}
}
