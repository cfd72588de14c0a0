using System;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Additionally contains version of visu element profile
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputCodeGenerationData7 : IInputCodeGenerationData6, IInputCodeGenerationData5, IInputCodeGenerationData4, IInputCodeGenerationData3, IInputCodeGenerationData2, IInputCodeGenerationData
	{
		Version VisuElemsVersion
		{
			get;
		}
	}
}
