namespace PELTELOR.ElreVia.VisualElem
{
	using PELTELOR.ElreVia.PropertyView;


	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
