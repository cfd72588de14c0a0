using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines where on the level line the label should be drawn.
	/// </summary>
	[ReleasedEnum]
	[TypeGuid("{BB6005EC-A93E-4ae3-9924-96ADFF4B5FF0}")]
	[StorageVersion("3.5.11.0")]
	public enum EXYLvLLabelPosition
	{
		/// <summary>
		/// Label leaves on the left side at the level line.
		/// </summary>
		[ReleasedEnumMember]
		Left = 0,
		/// <summary>
		/// Label resides in the middle of the level line.
		/// </summary>
		[ReleasedEnumMember]
		Center = 1,
		/// <summary>
		/// Label leaves on the right side at the level line.
		/// </summary>
		[ReleasedEnumMember]
		Right = 2
	}
}
