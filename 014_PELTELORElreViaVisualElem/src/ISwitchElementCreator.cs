using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface to create and modify elements with switch behaviours
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ISwitchElementCreator
	{
		/// <summary>
		/// This variable can specify a bit mask for masking linked inputs to the element
		/// </summary>
		string DeactivateInputs
		{ get; set; }

		/// <summary>
		/// Determines the behaviour of the switch elements
		/// </summary>
		VisuEnumSwitchBehaviour SwitchBehaviour
		{ get; set; }
	}
}
