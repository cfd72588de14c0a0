/*
 * Declares a search returning the visualization IDs referenced from a start visualization within
 * an application of a project.
 */
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IVisualizationReferenceSearcher {
		IVisualObjectId[] GetReferencedVisualizations(int nProjectHandle, Guid gdApplication, int nProjectHandleStartVisu, Guid gdStartVisu);
	}
}
