/*
 * Declares a lamp creator that combines the boolean, scaling and visual element creator contracts
 * with a settable background image choice.
 */
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for ILamp.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILampCreator : IBooleanElementCreator, IScalingElementCreator, IVisualElemCreator
	{
		VisuEnumBackgroundImage BackgroundImage
		{ 
			get; 
			set; 
		}
	}
}
