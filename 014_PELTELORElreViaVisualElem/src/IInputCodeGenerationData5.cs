namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Additionally contains ProjectHandle and OwningObject, required for correct CodeGeneration at ST/FBD Code locations
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData5 : IInputCodeGenerationData4, PELTELOR.ElreVia.VisualElem.IInputCodeGenerationData3, PELTELOR.ElreVia.VisualElem.IInputCodeGenerationData2, PELTELOR.ElreVia.VisualElem.IInputCodeGenerationData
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
