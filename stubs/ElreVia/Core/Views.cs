// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Views): types that the API parts name.
namespace _3S.ElreVia.Core.Views
{
	public partial interface IEditorView
	{
	}
}
