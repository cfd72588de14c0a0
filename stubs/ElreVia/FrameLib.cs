// Stands in for the ElreVia IDE's API (_3S.ElreVia.FrameLib): types that the API parts name.
namespace _3S.ElreVia.FrameLib
{
	public class VisuColor
	{
	}
}
