namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData3 : IInputCodeGenerationData2, PELTELOR.ElreVia.VisualElem.IInputCodeGenerationData
	{
		bool GenerateSingletonCode
		{
			get;
		}
	}
}
