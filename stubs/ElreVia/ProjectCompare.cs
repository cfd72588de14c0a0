// Stands in for the ElreVia IDE's API (_3S.ElreVia.ProjectCompare): types that the API parts name.
namespace _3S.ElreVia.ProjectCompare
{
	public interface IDiffGenericSnippetContext
	{
	}

	public interface IDiffGenericSnippetProvider
	{
	}

	public interface IDiffGenericNode
	{
	}

	public interface IDiffGenericListMemberNode
	{
	}

	public interface IDiffGenericContentProviderBase
	{
	}
}
