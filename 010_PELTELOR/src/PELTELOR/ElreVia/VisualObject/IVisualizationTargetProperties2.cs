using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationTargetProperties2 : IVisualizationTargetProperties
	{
		IAvailableTargetConstraintsProvider AvailableTargetConstraints { get; }
	}
}
