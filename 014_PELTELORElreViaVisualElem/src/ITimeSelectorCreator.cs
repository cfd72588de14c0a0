using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface to create or modify the TimeSelector visu element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITimeSelectorCreator : IVisualElemCreator, ISimpleRectangularElementCreator, IAttachedElementSupportingElementCreator, ITimeResolutionElementCreator
	{
		/// <summary>
		/// A text for the label displayed on the element
		/// </summary>
		string Text
		{ get;set; }

		/// <summary>
		/// A collection of times for each step
		/// </summary>
		long[] Times
		{ get; set; }

		/// <summary>
		/// APPEND ITEM 'ALL' = ALL TIMES
		/// </summary>
		bool ProvideAllSelection
		{ get; set; }
	}
}
