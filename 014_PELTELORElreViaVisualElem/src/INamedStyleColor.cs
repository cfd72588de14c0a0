namespace _3S.ElreVia.VisualElem
{
	using System.Drawing;


	/// <summary>
	///   This interface provides methods for color objects which are stored in the NamedStyleResolver
	///   A style color can be
	///		returned by the NamedStyleResolver
	///		resolved by an other color
	///		resolved by its fallback color 
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleColor : _3S.ElreVia.VisualElem.INamedStyleObject
	{
		// return the original color of the Color
		Color OriginalColor { get; }
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleColor2 : INamedStyleColor, INamedStyleObject
	{
		void SetCanonicalName(string stCanonincalName);
		void SetFallbackColor(Color FallbackColor);
	}
}
