// Stands in for the ElreVia IDE's API (_3S.ElreVia.VisualPaintCommands): types that the API parts name.
namespace _3S.ElreVia.VisualPaintCommands
{
	public interface IOfflinePaintCommandStream
	{
	}

	public interface IVisuCommandList
	{
	}

	public interface IGraphicDeviceInstance
	{
	}
}
