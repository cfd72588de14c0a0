using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{ 
	/// <summary>
	/// Specifies a variable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariable4 : ITraceMgrVariable3
	{
		/// <summary>
		/// Gets or sets a flag that determines whether or not the variable's name is shown in the trend visu.
		/// </summary>
		bool DisplayVariableName
		{ get; set; }

		/// <summary>
		/// Gets or sets a textid that is included in the trendnamelist (depends on the texttable)
		/// </summary>
		string DescriptionTextID
		{ get; set; }

		/// <summary>
		/// Gets or sets the ID of the yAxis which was attached to the variable's graph and is defined in the yAxisList.
		/// Empty string if no yAxis attached.
		/// </summary>
		string AttachedYAxis
		{ get; set; }
	}
}
