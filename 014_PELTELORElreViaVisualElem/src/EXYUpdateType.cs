using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the update type for packets(NONE, BY_COMMAND,BY_VARIABLE).
	/// </summary>
	[ReleasedEnum]
	public enum EXYUpdateType
	{
		[ReleasedEnumMember]
		NONE,
		[ReleasedEnumMember]
		BY_COMMAND,
		[ReleasedEnumMember]
		BY_VARIABLE
	}
}
