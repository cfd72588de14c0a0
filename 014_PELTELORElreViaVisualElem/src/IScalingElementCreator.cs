using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IScalingElementCreator.
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IScalingElementCreator
	{
		VisuEnumIsotropicType ScaleType
		{
			get; 
			set; 
		}
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IScalingElementCreator2: IScalingElementCreator
	{
		VisuEnumIsotropicTypeExtended ScaleTypeExtended
		{
			get;
			set;
		}
	}
}
