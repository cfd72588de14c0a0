/*
 * Declares a gradient on/off flag and a gradient value from the property view namespace.
 */
namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.PropertyView;


	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IGradientElementCreator
	{
		bool UseGradient
		{
			get;
			set;
		}

		GradientView Gradient
		{
			get;
			set;
		}
	}

}
