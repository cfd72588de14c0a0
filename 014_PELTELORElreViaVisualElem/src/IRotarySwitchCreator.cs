/*
 * Declares a rotary switch creator with a settable orientation, a color change flag and a
 * background image choice, on top of the boolean and scaling creator contracts.
 */
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IRotarySwitchCreator.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IRotarySwitchCreator : IBooleanElementCreator, IScalingElementCreator, IVisualElemCreator
	{
		VisuEnumRotarySwitchOrientation Orientation
		{
			get; 
			set; 
		}

		bool Colorchange
		{
			get;
			set;
		}

		VisuEnumBackgroundImage BackgroundImage
		{ 
			get; 
			set; 
		}
	}
}
