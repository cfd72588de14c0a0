// Stands in for the ElreVia IDE's API (_3S.ElreVia.TraceObject): types that the API parts name.
namespace _3S.ElreVia.TraceObject
{
	public interface ITraceObject6
	{
	}
}
