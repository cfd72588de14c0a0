using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem.XYChart
{
	#region IXYNamedFontDescription
	/// <summary>
	/// This interface describes a font in a XYChart.
	/// </summary>
	[ReleasedInterface]
	public interface IXYNamedFontDescription : INamedFontDescription, IFontDescription
	{
		IXYNamedFontDescription CloneInterface();
	}
	#endregion
}
