using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Enumeration to determine different instantiation behaviour for a given visualization client.
	/// </summary>
	[TypeGuid("{2ABB5429-AE01-4f1e-B2EF-8C7B0DE49C60}")]
	public enum VisualizationClientInstantiationBehaviour {
		[ReleasedEnumMember]UseDefault =0,
		[ReleasedEnumMember]Activated =1,
		[ReleasedEnumMember]Deactivated =2
	}
}
