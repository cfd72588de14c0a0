using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedInterface]
	public interface IVisualElemEditState
	{
	}
}
