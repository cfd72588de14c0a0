/*
 * Menu item that cannot be hidden, so it stays reachable when keyboard shortcuts navigate the
 * menu. The constructors pass the text to the base item and can attach one click handler.
 */
using System;
using System.Windows.Forms;

namespace Zallevia.FunctionTool.ElreViaService
{
	/// <summary>
	///	The Zallevia editor window will by default not navigate to hidden menu entries.
	///	This subclass circumvents the automatic navigation when using keyboard shortcuts.
	///	During the menu creation process we should avoid to create items conditionally
	///	where no conditions are required anyway.
	/// </summary>
	class ToolStripMenuItemAlwaysVisible : ToolStripMenuItem
	{
		#region	   Construction
		/// <summary>
		/// Constructor, for regular menu items.
		/// </summary>
		/// <param name="text">Text to display</param>
		public ToolStripMenuItemAlwaysVisible(string text)
			: base(text)
		{
		}

		/// <summary>
		/// Constructor, for regular menu items.
		/// </summary>
		/// <param name="text">Text to display</param>
		/// <param name="onClick">Click handler of menu item</param>
		public ToolStripMenuItemAlwaysVisible(string text, EventHandler onClick)
			: this(text)
		{
			this.Click += onClick;
		}
		#endregion

		#region	Type control
		/// <summary>
		/// A request to hide the item returns without calling the base, so Visible never turns
		/// false this way; a request to show it goes to the base as usual.
		/// </summary>
		protected override void SetVisibleCore(bool visible)
		{
			//	Always keep us visible
			if (!visible)
				return;

			base.SetVisibleCore(true);
		}
		#endregion
	}
}
