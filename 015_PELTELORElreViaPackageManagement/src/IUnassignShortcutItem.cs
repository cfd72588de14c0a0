/*
 * An item that requires a target profile and multiple calls, and names one Windows Forms Shortcut.
 */
using System.Windows.Forms;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IUnassignShortcutItem : IItem, IItemRequiresTargetProfile, IItemRequiresMultipleCalls
	{
		Shortcut Shortcut { get; }
	}
}
