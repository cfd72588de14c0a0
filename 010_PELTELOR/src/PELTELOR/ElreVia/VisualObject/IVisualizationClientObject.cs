using System;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IVisualizationClientObject : IObject, IGenericObject, IArchivable, ICloneable, IComparable {
		bool RequiresDownloadedVisualization
		{
			get;
		}
	}
	[ReleasedInterface]
	public interface IVisualizationClientObject2 : IVisualizationClientObject {
		ICommonVisualizationClientViewSettings CommonViewSettings {
			get;
		}
	}
}
