using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	using System.Drawing;
	using PELTELOR.ElreVia.Core.Objects;
	

	[ReleasedInterface()]
	public interface IImageCreator : IVisualElemCreator, IBitmapElementCreator, IClippingElementCreator, IScalingElementCreator, IRectangularElementCreator, ITextElementCreator, IBorderedElementCreator, IAnimatedElementCreator, IAnimatedRectangularElementCreator, IAnimatedTextElementCreator, IAnimatedBorderedElementCreator, IAnimatedColoredElementCreator, IAnimatedBitmapElementCreator
	{
		bool Transparent
		{
			get;
			set;
		}

		Color TransparentColor
		{
			get;
			set;
		}
	}
}
