using System;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPopupInsertionPosition
	{
		Where Where { get; }
		Guid CommandGuid { get; }
		ILocalizedString PopupName { get; }
	}
}
