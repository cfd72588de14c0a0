/*
 * Adds a read-only flag telling whether singleton code should be generated.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData3 : IInputCodeGenerationData2, _3S.ElreVia.VisualElem.IInputCodeGenerationData
	{
		bool GenerateSingletonCode
		{
			get;
		}
	}
}
