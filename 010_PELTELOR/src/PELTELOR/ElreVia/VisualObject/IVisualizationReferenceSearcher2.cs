using System;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IVisualizationReferenceSearcher2 : 
		IVisualizationReferenceSearcher {
			IVisualObjectId[] GetReferencedVisualizations(int nProjectHandle, Guid gdApplication, int nProjectHandleStartVisu, Guid gdStartVisu, bool bIgnoreLibraries);
	}
}
