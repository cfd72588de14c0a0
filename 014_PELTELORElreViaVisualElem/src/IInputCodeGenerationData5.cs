namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Additionally contains ProjectHandle and OwningObject, required for correct CodeGeneration at ST/FBD Code locations
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData5 : IInputCodeGenerationData4, _3S.ElreVia.VisualElem.IInputCodeGenerationData3, _3S.ElreVia.VisualElem.IInputCodeGenerationData2, _3S.ElreVia.VisualElem.IInputCodeGenerationData
	{
		int ProjectHandle
		{
			get;
		}

		System.Guid OwningObject
		{
			get;
		}
	}
}
