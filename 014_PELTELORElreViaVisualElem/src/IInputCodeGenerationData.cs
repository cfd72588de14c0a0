/*
 * Supplies the element being processed and a long base position for code generation.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputCodeGenerationData
	{
		IVisualElem Element
		{
			get;
		}

		long BasePosition
		{
			get;
		}
	}

}
