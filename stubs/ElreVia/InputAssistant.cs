// Stands in for the ElreVia IDE's API (_3S.ElreVia.InputAssistant): types that the API parts name.
namespace _3S.ElreVia.InputAssistant
{
	public interface IInputAssistantCategory
	{
	}
}
