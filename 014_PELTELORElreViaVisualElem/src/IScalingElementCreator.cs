/*
 * Declares a settable isotropic scale type for element creators; the second version adds an
 * extended scale type enumeration next to the original.
 */
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IScalingElementCreator.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public partial interface IScalingElementCreator
	{
		VisuEnumIsotropicType ScaleType
		{
			get; 
			set; 
		}
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IScalingElementCreator2: IScalingElementCreator
	{
		VisuEnumIsotropicTypeExtended ScaleTypeExtended
		{
			get;
			set;
		}
	}
}
