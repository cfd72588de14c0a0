using System;
using System.Runtime.InteropServices;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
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
