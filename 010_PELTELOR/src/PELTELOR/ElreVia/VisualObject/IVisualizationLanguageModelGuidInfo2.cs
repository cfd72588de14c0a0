using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualObject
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
