using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationTargetProperties
	{
		IAvailableHotkeysProvider AvailableHotkeys { get; }
	}
}
