/*
 * Defines the state a caller works with while one package is installed. It covers which components
 * are selected (one by one, all at once, or a typical set) and which target profiles apply. It
 * holds values for the target directories that must be configured, and offers a prerequisite check
 * that returns a failing component id and an exception through out parameters. It also exposes the
 * installation's timestamp, key, log text and restart flag. Events report component progress, item
 * progress and log entries.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPackageInstallationContext
	{
		IPackage Package { get; }
		
		bool IsComponentSelected(int nComponentId);
		int[] GetSelectedComponents();
		void SelectComponent(int nComponentId, bool bSelect);
		void SelectComplete();
		void SelectTypical();

		bool RequiresTargetProfile();
		string[] CalculatePossibleTargetProfiles();
		bool IsTargetProfileSelected(string stProfile);
		string[] GetSelectedTargetProfiles();
		void SelectTargetProfile(string stProfile, bool bSelect);
		string CurrentTargetProfile { get; set; }

		string CurrentCallDataValue { get; set; }

		int[] GetRequiredTargetDirectoryIdsToConfigure();
		string GetTargetDirectory(int nTargetDirectoryId);
		void SetTargetDirectory(int nTargetDirectoryId, string stValue);

		bool AssertEnvironmentPrerequisites(out int nFailedComponentId, out Exception reason);

		DateTime Timestamp { get; }
		string InstallationKey { get; }

		string Log { get; }
		bool NeedRestart { get; }

		event EventHandler<ComponentProgressEventArgs> ComponentProgress;
		event EventHandler<ItemProgressEventArgs> ItemProgress;
		event EventHandler<LogItemEventArgs> LogItem;
		event EventHandler<LogItemInfoEventArgs> LogItemInfo;
		event EventHandler<LogItemExceptionEventArgs> LogItemException;
	}
}
