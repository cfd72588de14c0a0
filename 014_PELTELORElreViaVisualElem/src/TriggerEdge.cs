/*
 * Stores a trigger edge in one byte: none, positive, negative or both, with values 0 to 3.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[TypeGuid("{D3DD5030-58DD-48B3-9062-526CDE2565B8}")]
	public enum TriggerEdge : byte
	{
		[ReleasedEnumMember]
		None,
		[ReleasedEnumMember]
		Positive,
		[ReleasedEnumMember]
		Negative,
		[ReleasedEnumMember]
		Both,
	};
}
