/*
 * Holds a gradient: two colours, each as a number and as a named-colour array, plus angle, centre,
 * type and brightness, with a copy method.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedInterface]
	public interface IXYGradientViewEx
	{
		int Color1 { get; set; }
		object[] NamedColor1 { get; set; }
		int Color2 { get; set; }
		object[]  NamedColor2 { get; set; }
		int Angle { get; set; }
		int CenterX { get; set; }
		int CenterY { get; set; }
		int GradientType { get; set; }
		/// <summary>
		/// Declared as an int, not a bool, like the gradient's other settings.
		/// </summary>
		int UseTwoColors { get; set; }
		int Brightness { get; set; }
		int ColorBrightness { get; set; }
		object[]  NamedColorBrightness { get; set; }
		object[][]  NamedColors { get; set; }

		IXYGradientViewEx CloneInterface();
	}
}
