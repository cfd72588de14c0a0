using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationLanguageModelGuidInfo2 : 
		IVisualizationLanguageModelGuidInfo {
			/// <summary>
			/// Performs the same actions as update besides that an exception will be thrown, if a needed GUID is missing
			/// </summary>
			void AssureAllNecessaryGuidsAvailable();
	}
}
