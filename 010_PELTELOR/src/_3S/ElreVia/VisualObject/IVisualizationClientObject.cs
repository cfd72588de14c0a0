/*
 * Declares a visualization client object with a flag telling whether it requires a downloaded
 * visualization; the second version adds common view settings.
 */
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject {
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
