using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a variable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariable2 : ITraceMgrVariable
	{
		/// <summary>
		/// Gets the style CGraphColorValueEntry.
		/// </summary>
		INamedStyleColor GraphStyleColor
		{ get; set; }

		/// <summary>
		/// Gets the style CGraphColorValueEntry.
		/// </summary>
		INamedStyleColor MaxStyleColor
		{ get; set; }

		/// <summary>
		/// Gets the style CGraphColorValueEntry.
		/// </summary>
		INamedStyleColor MinStyleColor
		{ get; set; }
	}
}
