using System.Windows.Forms;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IUnassignShortcutItem : IItem, IItemRequiresTargetProfile, IItemRequiresMultipleCalls
	{
		Shortcut Shortcut { get; }
	}
}
