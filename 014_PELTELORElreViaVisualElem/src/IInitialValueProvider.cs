/*
 * Returns an initial value object for a given basic type node.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInitialValueProvider
	{
		object GetInitialValue(IBasicTypeNode basicTypeNode);
	}
}
