/*
 * Declares a pie element creator that combines the rectangle, text, border, color, fill and
 * animation contracts with angle and movement settings.
 */
using _3S.ElreVia.PropertyView;
using _3S.ElreVia.Core.Objects;


namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IPieElementCreator.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IPieCreator : IVisualElemCreator, IRectangularElementCreator, ITextElementCreator2, ITextElementCreator, IBorderedElementCreator2, IBorderedElementCreator, IColoredElementCreator2, IColoredElementCreator, IFilledElementCreator, IAnimatedElementCreator, IAnimatedTextElementCreator, IAnimatedBorderedElementCreator, IAnimatedColoredElementCreator, IAnimatedFilledElementCreator
	{
		/// <summary>
		/// Begin and end angles are held as short values, and the matching string properties below
		/// name variables for them.
		/// </summary>
		short BeginAngle
		{
			get; 
			set; 
		}
	
		short EndAngle
		{
			get; 
			set; 
		}

		string BeginAngleVariable
		{
			get; 
			set; 
		}

		string EndAngleVariable
		{
			get; 
			set; 
		}

		bool OnlyCircleLine
		{
			get; 
			set; 
		}

		/// <summary>
		/// Absolute movement is set through four strings: X, Y, scaling and interior rotation.
		/// </summary>
		string AbsoluteMovementX
		{
			get;
			set;
		}

		string AbsoluteMovementY
		{
			get;
			set;
		}

		string AbsoluteMovementScaling
		{
			get;
			set;
		}

		string AbsoluteMovementInteriorRotation
		{
			get;
			set;
		}
	}
}
