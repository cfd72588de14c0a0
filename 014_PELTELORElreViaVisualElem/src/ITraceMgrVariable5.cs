using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a variable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariable5 : ITraceMgrVariable4
	{
		/// <summary>
		/// Gets or sets the line width of the variable's graph.
		/// </summary>
		byte LineWidth
		{ get; set; }

		/// <summary>
		/// Gets or sets the line style of the variable's graph.
		/// </summary>
		EPenStyle LineStyle
		{ get; set; }
	}
}
