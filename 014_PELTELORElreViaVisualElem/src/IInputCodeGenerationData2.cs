namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData2 : IInputCodeGenerationData
	{
		IVariableToDeclare[] DeclaredVariables
		{
			get;
		}
		
		IInputSpecialVariables SpecialVariables
		{
			get;
		}
	}
}
