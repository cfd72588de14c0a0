using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface to create or modify elements which are related to time values
	/// </summary>
	/// <remarks>
	/// This interface may be moved to another library
	/// </remarks>
	[ReleasedInterfaceAttribute]
	public interface ITimeResolutionElementCreator
	{
		/// <summary>
		/// The time resolution of the visu element
		/// </summary>
		VisuEnumResolution Resolution
		{ get; set; }
	}
}
