using System;
using PELTELOR.ElreVia.Core.Objects;


namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISimpleElemCreator : IVisualElemCreator, IRectangularElementCreator, ITextElementCreator, IBorderedElementCreator, IColoredElementCreator, IFilledElementCreator, IAnimatedElementCreator, IAnimatedRectangularElementCreator, IAnimatedTextElementCreator, IAnimatedBorderedElementCreator, IAnimatedColoredElementCreator, IAnimatedFilledElementCreator
	{
		VisuEnumSimpleType Type
		{
			get;
			set;
		}
	}
}
