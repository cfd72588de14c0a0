namespace PELTELOR.ElreVia.VisualElem
{
	using System;

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
