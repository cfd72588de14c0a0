/*
 * Declares a checker whose Initialize takes the visualization, compile context and result
 * reporter, and whose Check takes a set of VisualizationChecks flags.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IVisualizationChecker {
		void Initialize(IVisualObject visuToCheck, ICompileContext comconForCheck, IVisualizationCheckerResultReporter reporter);
		void Check(VisualizationChecks checksToDo);
	}
}
