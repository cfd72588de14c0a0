/*
 * Declares the image element creator, which combines the bitmap, clipping, scaling, rectangular,
 * text, border and animation creator contracts with a transparency flag and a System.Drawing
 * transparent color.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	using System.Drawing;
	using _3S.ElreVia.Core.Objects;
	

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
