using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Interface to create or modify the TimeSelector visu element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITimeSelectorCreator2 : ITimeSelectorCreator
	{
		EElementOrientation Orientation
		{ get; set; }
	}
}
