using System;
using System.Runtime.InteropServices;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Describes a change of the selection within a frame element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IStepLocalFrameSelectionChange
	{
		/// <summary>
		/// The GUID of the frame element.
		/// </summary>
		Guid FrameElement
		{ get; set; }

		EStepLocalFrameSelectionAction SelectedAction
		{ get; set; }
	}
}
