using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for ILamp.
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILampCreator : IBooleanElementCreator, IScalingElementCreator, IVisualElemCreator
	{
		VisuEnumBackgroundImage BackgroundImage
		{ 
			get; 
			set; 
		}
	}
}
