using System.Drawing;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies the trace creator
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceCreator : IVisualElemCreator
	{
		/// <summary>
		/// The position and extents of the trace
		/// </summary>
		Rectangle Position
		{get; set;}

		/// <summary>
		/// A trace object
		/// </summary>
		INameGuidObject Trace
		{ get; set; }

		/// <summary>
		/// Indicates if the cursor should be shown or not
		/// </summary>
		bool ShowCursor
		{ get; set;}
	}
}
