using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// A dialog has been allowed to interact whith the UI during 
	/// a package installation. The 'context' has been added. 
	/// <para type="description">
	///		The context represents the state of a running (or a 
	///		just finished) package installation.
	///		Its purpose is to provide functionality to interact
	///		with the package installer.
	/// </para>
	/// </summary>
	[ReleasedInterface]
	public interface IPackageInstallationContext4
		: IPackageInstallationContext3
	{
		int[] GetSelectedComponentsWhichRequireElevation();
		bool DoesComponentRequireElevation(int componentId);
		void SetSelectedComponents(int[] componentIds);
		bool HideInUI { get; }
		InstallationMode Mode { get; }
		bool NeedOptionProtection { get; }
		event EventHandler<PostInstallActionProgressEventArgs> PostInstallActionProgress;
	}
}
