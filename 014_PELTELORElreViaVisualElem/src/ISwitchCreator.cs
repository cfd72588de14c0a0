using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for the creation and the modification of a switch element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ISwitchCreator : IBooleanElementCreator, IScalingElementCreator, ISwitchElementCreator, IVisualElemCreator
	{
		/// <summary>
		/// Type of the switch element
		/// </summary>
		VisuEnumSwitchType SwitchType
		{ get; set; }

		/// <summary>
		/// Background image
		/// </summary>
		VisuEnumBackgroundImage BackgroundImage
		{ get; set; }
	}
}
