using System;
using System.Drawing;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IPolygonElementCreator.
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
