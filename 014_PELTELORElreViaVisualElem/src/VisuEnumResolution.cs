using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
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
