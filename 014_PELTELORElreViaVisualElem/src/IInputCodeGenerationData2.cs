/*
 * Adds the array of declared variables and the special variable names that generated code can use.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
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
