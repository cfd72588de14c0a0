using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IRotarySwitchCreator.
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
