using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using System;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies the trace config dialog outside visu, e.g. for TargetVisu-Editor used, which is only for trend visu element used
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceConfigDialog : IDisposable
	{
		/// <summary>
		/// Initializes the dialog with necessary data to work with.
		/// This properties are now equal to ITraceConfigDialog2.Initialize.
		/// </summary>
		/// <param name="iProjectHandle">handle to a handle</param>
		/// <param name="gdApplication">GUID to the application in which this script exists</param>
		/// <param name="traceMgrPacket">Packet used for the property configuration.</param>
		void Initialize(int iProjectHandle, Guid gdApplication, ITraceMgrPacket traceMgrPacket);
		/// <summary>
		/// Shows the dialog modal and moves it back to the last position
		/// </summary>
		DialogResult ShowDialogAndStorePosition();
	}
}
