using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedClass]
	public class TypeNodeTree
	{
	}
}
