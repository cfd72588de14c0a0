// Stands in for the ElreVia IDE's API (_3S.ElreVia.TextDocument): types that the API parts name.
namespace _3S.ElreVia.TextDocument
{
	public partial interface ITextDocument
	{
	}
}
