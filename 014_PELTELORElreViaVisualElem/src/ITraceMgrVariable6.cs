using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a variable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariable6 : ITraceMgrVariable5
	{
		/// <summary>
		/// Gets or sets a text that is displayed in the trend visu.
		/// </summary>
		string DescriptionText
		{ get; set; }
	}
}
