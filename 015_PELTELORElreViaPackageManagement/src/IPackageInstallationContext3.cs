using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="description">
	/// A dialog has been allowed to interact whith the UI during 
	/// a package installation. The 'context' has been added. 
	/// </para>
	/// <para type="description">
	///		The context represents the state of a running (or a 
	///		just finished) package installation.
	///		Its purpose is to provide functionality to interact
	///		with the package installer.
	/// </para>
	/// </summary>
	[ReleasedInterface]
	public interface IPackageInstallationContext3
		: IPackageInstallationContext2
	{
		/// <summary>
		/// <para type="description">
		/// 'true' if the wizard pages of the UIService should not
		/// display a list with selectable target profiles (includes
		/// the target profiles of all components of the package).
		/// This must be set when the wizard pages store displays this
		/// list instead of the UIService.
		/// </para>
		/// </summary>
		bool HideProfileSelectionList { get; }
	}
}
