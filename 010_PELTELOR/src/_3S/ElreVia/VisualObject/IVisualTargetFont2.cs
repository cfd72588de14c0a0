using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualTargetFont2 : IVisualTargetFont
	{
		/// <summary>
		/// Name of a matching windows (true-type-) light font of this target font
		/// </summary>
		string WindowsMatchingFontNameLight { get; }

		/// <summary>
		/// Name of a matching windows (true-type-) medium font of this target font
		/// </summary>
		string WindowsMatchingFontNameMedium { get; }

		/// <summary>
		/// Name of a matching windows (true-type-) black font of this target font
		/// </summary>
		string WindowsMatchingFontNameBlack { get; }
	}
}
