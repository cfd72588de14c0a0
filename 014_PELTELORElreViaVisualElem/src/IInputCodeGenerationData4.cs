namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Additionally contains LanguageModelVersion, required for correct CodeGeneration for elements used inside visualizations 
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData4 : IInputCodeGenerationData3, IInputCodeGenerationData2, IInputCodeGenerationData
	{
		int MajorLanguageModelVersion
		{
			get;
		}

		int MinorLanguageModelVersion
		{
			get;
		}
	}
}
