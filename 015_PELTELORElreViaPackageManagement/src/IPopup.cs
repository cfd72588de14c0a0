using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPopup
	{
		ILocalizedString Name { get; }
		IPopupInsertionPosition InsertionPosition { get; }
	}
}
