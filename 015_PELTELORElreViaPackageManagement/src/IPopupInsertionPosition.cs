/*
 * Describes a popup's placement: a Where value, a command GUID and a localized popup name.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPopupInsertionPosition
	{
		Where Where { get; }
		Guid CommandGuid { get; }
		ILocalizedString PopupName { get; }
	}
}
