using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies the dialog to change the appearance of trends
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceAppearanceSettingsDialog : IConfigurationDialog, IDisposable
	{
		/// <summary>
		/// Initializes the dialog with the necesseary data
		/// </summary>
		/// <param name="traceMgrPacket">packet to configure</param>
		/// <param name="ulTaskCycleTimeMicros">taskCycleTime</param>
		/// <param name="iProjectHandle">In order to identify device configuraton objects</param>
		/// <param name="gdVisualization">The Trace element is located within this visualization</param>
		void Initialize(ITraceMgrPacket traceMgrPacket, ulong? ulTaskCycleTimeMicros, int iProjectHandle, Guid gdVisualization, ETraceMgrPacketConsumer eConsumer);
	}
}
