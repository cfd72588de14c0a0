using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Editor for the configuration of the trace
	/// </summary>
	/// <remarks>The editor will take ownership over the ObjectConfiguration</remarks>
	[ReleasedInterfaceAttribute]
	public interface ITraceConfigEditor : IDisposable
	{
		/// <summary>
		/// This method has to be called before Initialize is called.
		/// </summary>
		/// <param name="editor">The editor that hosts this packet configuration editor. Will enable the silent save</param>
		void SetOwningEditor(IEditor editor);

		/// <summary>
		/// Initializes this control and everything the user should be allowed to
		/// configure
		/// </summary>
		/// <param name="iProjectHandle">The current project handle</param>
		/// <param name="gdApplication">Guid of the application that contains the trace element</param>
		/// <param name="gdVisualization">Guid of the visualization that contains the trace element</param>
		/// <param name="traceMgrPacket">The packet that should be modified</param>
		/// <param name="eConsumer">Value determininig whick kind of config dialog is shown</param>
		/// <param name="trendStorageConfigurator">may be null</param>
		/// <param name="bModal">true, if the editor should be shown modal</param>
		void Initialize(int iProjectHandle, Guid gdApplication, Guid gdVisualization,
			ITraceMgrPacket traceMgrPacket, ETraceMgrPacketConsumer eConsumer, ITrendStorageConfigurator trendStorageConfigurator, bool bModal);

		/// <summary>
		/// The control has no longer access to the original data. Therefore it is
		/// callers responsibility to save the changes.
		/// </summary>
		/// <returns>A packet with the changes made by the editor</returns>
		[Obsolete("This method should not be used, because it is not a good style to copy the modifications into the original object. Use ITraceConfigEditor2.ModifiedPacket instead")]
		ITraceMgrPacket SaveChanges();

		/// <summary>
		/// Gets the online help url used by ElreVia (e.g. F1-Help).
		/// </summary>
		string GetOnlineHelpUrl();
	}
}
