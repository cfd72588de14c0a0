using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface to create and modify elements containing text
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITextElementCreator2 : ITextElementCreator
	{
		/// <summary>
		/// Sets the font by using a specified style font.
		/// </summary>
		/// <param name="styleFont">Named style font</param>
		void SetFont(INamedStyleFont styleFont);
	}
}
