namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInitialValueProvider
	{
		object GetInitialValue(IBasicTypeNode basicTypeNode);
	}
}
