using System.Drawing;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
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
