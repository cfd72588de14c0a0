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
	public interface IPackageInstallationContext6 : IPackageInstallationContext5
	{
		/// <summary>
		/// The file path used for the package installation which is running at the moment
		/// </summary>
		string PackagePath { get; }

		/// <summary>
		/// The hash of the package which has been or is installed at the moment
		/// </summary>
		string PackageHash { get; }
	}
}
