// Stands in for the ElreVia IDE's API (_3S.ElreVia.LibManObject): types that the API parts name.
namespace _3S.ElreVia.LibManObject
{
	public partial interface IManagedLibrary
	{
	}
}
