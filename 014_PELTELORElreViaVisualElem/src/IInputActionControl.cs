/*
 * Sets up bounds from node and view rectangles, and sets or gets a long position offset for each
 * control.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionControl
	{
		void InitializeBounds(System.Drawing.Rectangle nodeBounds, System.Drawing.Rectangle viewBounds);
		void SetPositionOffset(long lPositionOffset, System.Windows.Forms.Control control);
		long GetPositionOffset(System.Windows.Forms.Control control);
	}
}
