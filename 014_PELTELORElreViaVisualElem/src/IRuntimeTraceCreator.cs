/*
 * Declares a runtime trace creator holding a rectangle, an application given as name and GUID, a
 * trace packet container, and flags for the cursor and for overwriting.
 */
using System.Drawing;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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


		/// <summary>
		/// The remaining strings name variables for resetting the trigger and for starting,
		/// stopping, storing and restoring a trace, with file names for storing and restoring.
		/// </summary>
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
