using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies the trace config dialog outside visu, e.g. for TargetVisu-Editor used, which is only for trend visu element used
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceConfigDialog3 : ITraceConfigDialog2
	{
		/// <summary>
		/// Initializes the dialog with necessary data to work with.
		/// </summary>
		/// <param name="iProjectHandle">handle to a handle</param>
		/// <param name="gdApplication">GUID to the application in which this script exists</param>
		/// <param name="gdVisualization">GUID of the visualization hosting the trend element</param>
		/// <param name="traceMgrPacket">Packet used for the property configuration</param>
		/// <param name="element">Trend visual element bound to the configuration</param>
		void Initialize(int iProjectHandle, Guid gdApplication, Guid gdVisualization, ITraceMgrPacket traceMgrPacket, IVisualElem element);
	}
}
