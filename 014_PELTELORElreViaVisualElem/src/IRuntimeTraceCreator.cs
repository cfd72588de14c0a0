using System.Drawing;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.LanguageModel;

namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IRuntimeTraceCreator : IVisualElemCreator
	{
		Rectangle Position
		{ 
			get; 
			set; 
		}

		INameGuidObject Application
		{
			get;
			set;
		}

		ITraceMgrPacketContainer Packet
		{
			get;
			set;
		}

		bool ShowCursor
		{
			get;
			set;
		}

		bool OverwriteExistingTrace
		{
			get;
			set;
		}


		string ResetTriggerVariable
		{
			get;
			set;
		}

		string StartTraceVariable
		{
			get;
			set;
		}

		string StopTraceVariable
		{
			get;
			set;
		}

		string StoreTraceVariable
		{
			get;
			set;
		}

		string StoreTraceFilenameVariable
		{
			get;
			set;
		}

		string RestoreTraceVariable
		{
			get;
			set;
		}

		string RestoreTraceFilenameVariable
		{
			get;
			set;
		}
	}
}
