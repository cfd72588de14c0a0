/*
 * Declares a simple element creator with a settable simple type enumeration, combining the
 * rectangle, text, border, color, fill and animation creator contracts.
 */
using System;
using _3S.ElreVia.Core.Objects;


namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISimpleElemCreator : IVisualElemCreator, IRectangularElementCreator, ITextElementCreator, IBorderedElementCreator, IColoredElementCreator, IFilledElementCreator, IAnimatedElementCreator, IAnimatedRectangularElementCreator, IAnimatedTextElementCreator, IAnimatedBorderedElementCreator, IAnimatedColoredElementCreator, IAnimatedFilledElementCreator
	{
		VisuEnumSimpleType Type
		{
			get;
			set;
		}
	}
}
