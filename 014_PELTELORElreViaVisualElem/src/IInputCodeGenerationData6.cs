namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Additionally contains FbVariables, required for hidden variable instance declaration
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData6 : IInputCodeGenerationData5, IInputCodeGenerationData4, PELTELOR.ElreVia.VisualElem.IInputCodeGenerationData3, PELTELOR.ElreVia.VisualElem.IInputCodeGenerationData2, PELTELOR.ElreVia.VisualElem.IInputCodeGenerationData
	{
		IVariableToDeclare[] DeclaredFbVariables
		{
			get;
		}
	}
}
