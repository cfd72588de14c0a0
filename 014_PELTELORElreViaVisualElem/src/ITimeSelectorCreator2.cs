using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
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
