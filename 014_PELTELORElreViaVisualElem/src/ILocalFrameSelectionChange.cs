/*
 * Holds the GUID of a frame element and a selected index.
 */
namespace _3S.ElreVia.VisualElem
{
	using System;

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILocalFrameSelectionChange
	{
		Guid FrameElement
		{
			get;
			set;
		}

		int SelectedIndex
		{
			get;
			set;
		}
	}
}
