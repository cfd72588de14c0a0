// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Messages): types that the API parts name.
namespace _3S.ElreVia.Core.Messages
{
	public interface IMessage
	{
	}

	public enum Severity
	{
	}
}
