using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the possible resolutions of time in diagram (for example in the stick timing chart)
	/// </summary>
	public enum VisuEnumResolution
	{
		[ReleasedEnumMember]
		MILLISECONDS,
		[ReleasedEnumMember]
		MICROSECONDS
	}
}
