// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core): types that the API parts name.
namespace _3S.ElreVia.Core
{
	public partial interface IProject
	{
	}
}
