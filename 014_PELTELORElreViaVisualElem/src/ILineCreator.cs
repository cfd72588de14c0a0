/*
 * Declares a line creator with fixed width, pen style and top-left direction values, each paired
 * with a string expression property, plus the rectangle, text, color and animation contracts.
 */
namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.Core.Objects;

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILineCreator : IVisualElemCreator, IRectangularElementCreator, ITextElementCreator, IColoredElementCreator, IAnimatedElementCreator, IAnimatedTextElementCreator, IAnimatedColoredElementCreator
	{
		int LineWidth
		{
			get; 
			set; 
		}
	
		VisuEnumPenStyle LineStyle
		{
			get;
			set;
		}

		bool FromTopLeft
		{
			get;
			set;
		}

		string LineWidthExpression
		{
			get;
			set;
		}
	
		string LineStyleExpression
		{
			get;
			set;
		}

		string FromTopLeftExpression
		{
			get;
			set;
		}
	}
}
