namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Additionally contains FbVariables, required for hidden variable instance declaration
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData6 : IInputCodeGenerationData5, IInputCodeGenerationData4, _3S.ElreVia.VisualElem.IInputCodeGenerationData3, _3S.ElreVia.VisualElem.IInputCodeGenerationData2, _3S.ElreVia.VisualElem.IInputCodeGenerationData
	{
		IVariableToDeclare[] DeclaredFbVariables
		{
			get;
		}
	}
}
