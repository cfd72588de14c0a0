/*
 * Declares a polygon creator with a polygon type, an array of points, a center point and a second,
 * dynamic point array, plus the border, color, fill, text and animation contracts.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IPolygonElementCreator.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IPolygonCreator : IVisualElemCreator, IBorderedElementCreator, IColoredElementCreator, IFilledElementCreator, ITextElementCreator, IAnimatedElementCreator, IAnimatedTextElementCreator, IAnimatedBorderedElementCreator, IAnimatedColoredElementCreator, IAnimatedFilledElementCreator
	{
		VisuEnumPolygonType Type
		{
			get;
			set;
		}
	
		Point[] Position
		{
			get;
			set;
		}

		Point Center
		{
			get;
			set;
		}

		Point[] DynamicPosition
		{
			get;
			set;
		}
	}
}
