using System.Drawing;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for the creation and modification of a textfield element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITextfieldCreator : IVisualElemCreator,
		ITextElementCreator, IBorderedElementCreator, IColoredElementCreator, IFilledElementCreator,IAnimatedElementCreator, IAnimatedTextElementCreator
	{
		/// <summary>
		/// Position and extent
		/// </summary>
		Rectangle Position
		{get; set;}
				
		/// <summary>
		/// Shadow type
		/// </summary>
		VisuEnumShadow ShadowType
		{ get; set; }
	}
}
