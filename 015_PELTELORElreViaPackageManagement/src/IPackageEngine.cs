using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This is the interface of the engine that provides the package installation service.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine
	{
		/// <summary>
		/// Loads a package from a compressed stream.
		/// </summary>
		/// <param name="stream">A CAB file <c>Stream</c> containing the ElreVia package.</param>
		/// <returns>The <see cref="IPackage">IPackage</see> interface describing the loaded package.</returns>
		/// <remarks>
		/// The returned <see cref="IPackage">IPackage</see> will have its <see cref="IPackage.RequiredInstallerVersion">RequiredInstallerVersion</see> verified to ensure that the package can be installed with the packagemanagement.
		/// </remarks>
		IPackage LoadCompressedPackage(Stream stream);
		/// <summary>
		/// Loads a package from an uncompressed stream.
		/// </summary>
		/// <param name="stream">A CAB file <c>Stream</c> containing the ElreVia package.</param>
		/// <param name="stBaseDir">The base directory of the package.</param>
		/// <returns>The <see cref="IPackage">IPackage</see> interface describing the loaded package.</returns>
		/// <remarks>
		/// The returned <see cref="IPackage">IPackage</see> will have its <see cref="IPackage.RequiredInstallerVersion">RequiredInstallerVersion</see> verified to ensure that the package can be installed with the packagemanagement.
		/// </remarks>
		IPackage LoadExtractedPackage(Stream stream, string stBaseDir);

		/// <summary>
		/// Creates a context for installation of the given package.
		/// </summary>
		/// <param name="package"><see cref="IPackage">IPackage</see> containing the description of the package for which the context should be created.</param>
		/// <returns>A properly initialized <see cref="IPackageInstallationContext"/>.</returns>
		IPackageInstallationContext CreateContext(IPackage package);

		/// <summary>
		/// Gets the installed packages as <see cref="IPackageInstallationInfo">IPackageInstallationInfo</see> infos.
		/// </summary>
		/// <returns>An array containing the <see cref="IPackageInstallationInfo">IPackageInstallationInfo</see> instances of all installed packages.</returns>
		IPackageInstallationInfo[] GetInstalledPackages();
		/// <summary>
		/// Gets an installed package's context, given a certain identification.
		/// </summary>
		/// <param name="id">GUID of the package to get the context for.</param>
		/// <param name="version">Version of the package to get the context for.</param>
		/// <returns>The <see cref="IPackageInstallationContext"/> for installing the given package if found, or <c>null</c> otherwise.</returns>
		IPackageInstallationContext GetInstalledPackage(Guid id, Version version);

		/// <summary>
		/// Processes context-related package installation or uninstallation.
		/// </summary>
		/// <param name="context">The installation context. Has to contain a <see cref="IPackage">IPackage</see> created with <see cref="LoadCompressedPackage">LoadCompressedPackage</see>, <see cref="LoadExtractedPackage">LoadExtractedPackage</see>, <see cref="IPackageEngine3.GetPackageInstallationInfo">GetPackageInstallationInfo</see>), or <see cref="GetInstalledPackage">GetInstalledPackage</see>.<br/> <see cref="IPackageInstallationContext.Mode"/> has to be set to one of <see cref="InstallationMode.New"/> or <see cref="InstallationMode.Remove"/>.</param>
		/// <returns><c>true</c>, if a ElreVia restart is necessary to finish installation, <c>false</c> otherwise.</returns>
		/// <seealso cref="InstallationMode"/>
		/// <exception cref="InvalidOperationException">An error occurred not belonging to the other exceptions listed here.</exception>
		/// <exception cref="ComponentRequirementNotFulfilledException">A <see cref="IComponent">component</see> of the package had requirements that were not fulfilled.</exception>
		/// <exception cref="DirectoryNotFoundException">The target directory (project directory, ElreVia directory or the package layout) did not exist.</exception>
		/// <exception cref="FileNotFoundException">A file defined in the package layout could not be found.</exception>
		/// <exception cref="OperationCanceledException">Something required for the operation to succeed has not been ensured by the user.</exception>
		/// <exception cref="PackageException">Any other internal exception occurs while performing the operation.</exception>
		bool Install(IPackageInstallationContext context);

		
		/// <summary>
		/// Removes a given package.
		/// </summary>
		/// <param name="context">The installation context. Has to contain a <see cref="IPackage">IPackage</see> created with <see cref="LoadCompressedPackage">LoadCompressedPackage</see>, <see cref="LoadExtractedPackage">LoadExtractedPackage</see>, <see cref="IPackageEngine3.GetPackageInstallationInfo">GetPackageInstallationInfo</see>), or <see cref="GetInstalledPackage">GetInstalledPackage</see>.<br/> <see cref="IPackageInstallationContext.Mode"/> has to be set to <see cref="InstallationMode.Remove"/>.</param>
		void Uninstall(IPackageInstallationContext context);
	}
	
	/// <summary>
	/// This extends the <see cref="IPackageEngine"/> interface by a <see cref="SimulateInstall">SimulateInstall</see> method.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine2 : IPackageEngine
	{
		/// <summary>
		/// Processes context-related package installation simulation.
		/// </summary>
		/// <param name="context">The installation context. Has to contain a <see cref="IPackage">IPackage</see> created with <see cref="LoadCompressedPackage">LoadCompressedPackage</see>, <see cref="LoadExtractedPackage">LoadExtractedPackage</see>, <see cref="GetPackageInstallationInfo">GetPackageInstallationInfo</see>), or <see cref="GetInstalledPackage">GetInstalledPackage</see>.<br/> <see cref="IPackageInstallationContext.Mode"/> has to be set to one of <see cref="InstallationMode.New"/> or <see cref="InstallationMode.Remove"/>.</param>
		/// <returns><c>true</c>, if a ElreVia restart is necessary to finish installation, <c>false</c> otherwise.</returns>
		bool SimulateInstall(IPackageInstallationContext context);
	}

	
	/// <summary>
	/// This extends the <see cref="IPackageEngine2"/> interface by a <see cref="AutomaticUpdateSearch">AutomaticUpdateSearch</see> method, used when installing store packages.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine3 : IPackageEngine2
	{
		/// <summary>
		/// Enables or disables automatic update search after package installation.
		/// </summary>
		/// <param name="enabled">A boolean value to enable or disable automatic update search.</param>
		/// <remarks>
		/// This method is mainly used to enable or disable the feature which automatically searches for updates after installing new store packages.
		/// </remarks>
		void AutomaticUpdateSearch(bool enabled);

		/// <summary>
		/// Searches for new target package updates for all installed packages in a synchronous way.
		/// </summary>
		/// <returns>An <see cref="IDictionary&lt;string,IUpdateInfo&gt;"/> object containing one or more <see cref="IUpdateInfo"/> objects indexed by target package name.</returns>
		IDictionary<string,IUpdateInfo> SearchForNewPackageUpdates();

		/// <summary>
		/// Searches for new target package updates for all installed packages in an asynchronous way.
		/// </summary>
		/// <returns>An <see cref="IAsyncResult"/> object that represents the service requests status.</returns>
		IAsyncResult BeginSearchForNewPackageUpdates();

		/// <summary>
		/// Fetches the result of the <see cref="BeginSearchForNewPackageUpdates"/> method.
		/// </summary>
		/// <param name="result">An <see cref="IAsyncResult"/> object that represents the service requests status.</param>
		/// <returns>An <see cref="IDictionary&lt;string,IUpdateInfo&gt;"/> object containing one or more <see cref="IUpdateInfo"/> objects indexed by target package name.</returns>
		IDictionary<string,IUpdateInfo> EndSearchForNewPackageUpdates(IAsyncResult result);

		/// <summary>
		/// Retrieve the last installed store package
		/// </summary>
		/// <returns>An <see cref="IPackageInstallationInfo"/> object containing the last installed store package. If null no store packages are installed.</returns>
		IPackageInstallationInfo GetLastInstalledStorePackage();

		/// <summary>
		/// Retrieve the package installation info of a specific ordinary or metapackage.
		/// </summary>
		/// <param name="id">The GUID of the package.</param>
		/// <param name="version">The version of the package.</param>
		/// <returns>An <see cref="IPackageInstallationInfo"/> object containing the package installation info. If null no package is installed with this GUID/version.</returns>
		IPackageInstallationInfo GetPackageInstallationInfo(Guid id, Version version);

		/// <summary>
		/// Processes context-related profile adding.
		/// </summary>
		/// <param name="context">The installation context. Has to contain a <see cref="IPackage">IPackage</see> created with <see cref="LoadCompressedPackage">LoadCompressedPackage</see>, <see cref="LoadExtractedPackage">LoadExtractedPackage</see>, <see cref="GetPackageInstallationInfo">GetPackageInstallationInfo</see>), or <see cref="GetInstalledPackage">GetInstalledPackage</see>.<br/> <see cref="IPackageInstallationContext.Mode"/> has to be set to one of <see cref="InstallationMode.New"/> or <see cref="InstallationMode.Remove"/>.</param>
		/// <param name="profile">Target profile name</param>
		/// <returns><c>true</c>, if a ElreVia restart is necessary to finish profile installation, <c>false</c> otherwise.</returns>
		bool AddProfile(IPackageInstallationContext context, string profile);

	}

	/// <summary>
	/// This extends the <see cref="IPackageEngine3"/> interface by a <see cref="CreatePackageWizardWorkingDir">CreatePackageWizardWorkingDir</see> method, used in the PackageDesigner.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine4 : IPackageEngine3
	{
		/// <summary>
		/// Create the working dir for the StorePackagingWizard. 
		/// </summary>
		/// <param name="packageId">GUID of the Package.</param>
		/// <returns>The directory name.</returns>
		string CreatePackageWizardWorkingDir(Guid packageId);

		/// <summary>
		/// Create the IPackageDesignContext
		/// </summary>
		/// <returns>An <see cref="IPackageDesignContext"/> object.</returns>
		IPackageDesignContext CreatePackageDesignContext();

		/// <summary>
		/// Create the manifest for the given package.
		/// </summary>
		/// <param name="package">The package.</param>
		void CreatePackageManifest(IPackage4 package);

		/// <summary>
		/// Create the package archive file (CAB) in the given package directory.
		/// </summary>
		/// <param name="packageDirectory">The base directory of the package.</param>
		/// <param name="targetFile">The target file.</param>
		/// <returns>true, if sucessful; false otherwise.</returns>
		bool CreatePackageArchive(string packageDirectory, string targetFile);
	}

	/// <summary>
	/// This extends the <see cref="IPackageEngine4"/> interface by methods necessary for init the installer runtime.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine5 : IPackageEngine4
	{
		/// <summary>
		/// Check whether elevation is supported.
		/// </summary>
		/// <returns>True if elevation is supported, false otherwise.</returns>
		bool SupportsUAC();

		/// <summary>
		/// Install the specified package and if necessary it invokes the GUI to invoke the installer helper (to get elevated rights).
		/// </summary>
		/// <param name="context">The package installation context.</param>
		/// <param name="packageFile">The package file.</param>
		/// <returns>false is something went wrong (no restart is executed).</returns>
		bool UACAwareInstall(IPackageInstallationContext context, string packageFile);

		/// <summary>
		/// Uninstall the specified package and if necessary it invokes the GUI to invoke the installer helper (to get elevated rights).
		/// </summary>
		/// <param name="context">The package installation context.</param>
		void UACAwareUninstall(IPackageInstallationContext context);

		/// <summary>
		/// Does the Package DB (Activeconfigsettings) need elevation to enable programming as standard user, i.e. safe this settting to ProgramData e.g.
		/// </summary>
		/// <returns>true, if configsettings database (sqlite3) must be in ProgramData folder, false if sqlite3 file must be in AppData</returns>
		bool DoesPackageDBRequireElevation();


		/// <summary>
		/// Creates the context for the specified packag. 
		/// Context creation depends on the mode, if mode is upgrade, only the reinstall flag is set, otherwise also the hideinui flag.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="mode">The mode.</param>
		/// <param name="bHideInUI">true if the package, i.e. the version, should be hidden in the UI everywhere, otherwise false</param>
		/// <returns>The newly created package installation context.</returns>
		IPackageInstallationContext CreateContext(IPackage package, InstallationMode mode, bool bHideInUI);

		/// <summary>
		/// Executes  all post install actions of the specified package (to which the context references).
		/// </summary>
		/// <param name="context">The package installation context specifying the package for which the post installation actions should be executed.</param>
		/// <returns>True if the execution has completed successfully, otherwise false.</returns>
		bool ExecutePostInstallActions(IPackageInstallationContext context);
	}

	/// <summary>
	/// This extends the <see cref="IPackageEngine5"/> interface by methods necessary for the development of the package installer.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine6 : IPackageEngine5
	{
		/// <summary>
		/// Gets the path to the actual log file.
		/// </summary>
		/// <value>An absolute path representing the full path to the currently used log file.</value>
		string LogFileName { get; }

		/// <summary>
		/// Gets the path to the user log file.
		/// </summary>
		/// <value>An absolute path representing the full path to the currently used user log file.</value>
		[Obsolete("Use IPackageInstallationContext5.UserlogFile instead.")]
		string UserLogFileName { get; }

		/// <summary>
		/// Processes context-related profile adding.
		/// </summary>
		/// <param name="context">The installation context. Has to contain a <see cref="IPackage">IPackage</see> created with <see cref="LoadCompressedPackage">LoadCompressedPackage</see>, <see cref="LoadExtractedPackage">LoadExtractedPackage</see>, <see cref="GetPackageInstallationInfo">GetPackageInstallationInfo</see>), or <see cref="GetInstalledPackage">GetInstalledPackage</see>.<br/> <see cref="IPackageInstallationContext.Mode"/> has to be set to one of <see cref="InstallationMode.New"/> or <see cref="InstallationMode.Remove"/>.</param>
		/// <param name="profile">Target profile name</param>
		/// <param name="blackListFile">Blacklist file name</param>
		/// <returns><c>true</c>, if a ElreVia restart is necessary to finish profile installation, <c>false</c> otherwise.</returns>
		bool AddProfile(IPackageInstallationContext context, string profile, string blackListFile);

		/// <summary>
		/// Checks if the specified product package is contained in the blacklist
		/// </summary>
		/// <param name="guid">The GUID of the package to check</param>
		/// <param name="version">The version of the package to check</param>
		/// <param name="blackListFile">The blacklist file to check</param>
		/// <returns><c>true</c> if the product package is blacklisted, <c>false</c> otherwise.</returns>
		[Obsolete("Use IPackageEngine8.PackageIsInBlacklist instead")]
		bool PackageIsInBlacklist(Guid guid, Version version, string blackListFile);
	}

	/// <summary>
	/// This extends the <see cref="IPackageEngine6"/> interface by methods necessary for the development of the second ElreVia Installer.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine7 : IPackageEngine6, IPackageEngine5, IPackageEngine4, IPackageEngine3, IPackageEngine2, IPackageEngine
	{
		/// <summary>
		/// Creates the context for the specified packag. 
		/// Context creation depends on the mode, if mode is upgrade, only the reinstall flag is set, otherwise also the hideinui flag.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="mode">The mode.</param>
		/// <param name="bHideInUI">true if the package should be hidden in the UI everywhere, otherwise false</param>
		/// <param name="packagePath"> The absolute path to the system package</param>
		/// <returns>The newly created package installation context.</returns>
		IPackageInstallationContext CreateContext(IPackage package, InstallationMode mode, bool bHideInUI, string packagePath);

		/// <summary>
		/// Creates the context for the specified package.
		/// </summary>
		/// <param name="package">The package.</param>
		/// <param name="packagePath">The absolute path to the target package</param>
		/// <returns>The newly created package installation context.</returns>
		IPackageInstallationContext CreateContext(IPackage package, string packagePath);
	}
	
	/// <summary>
	/// This extends the <see cref="IPackageEngine7"/> interface by methods necessary for the localization of the second ElreVia Installer.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine8 : IPackageEngine7, IPackageEngine6, IPackageEngine5, IPackageEngine4, IPackageEngine3, IPackageEngine2, IPackageEngine
	{
		/// <summary>
		/// Checks if the specified product package is contained in the blacklist.
		/// </summary>
		/// <param name="guid">The GUID of the package to check.</param>
		/// <param name="version">The version of the package to check.</param>
		/// <param name="bPreventInstallation">true if the page should block the installation, otherwise false.</param>
		/// <returns><c>true</c> if the product package is blacklisted, <c>false</c> otherwise.</returns>
		bool PackageIsInBlacklist(Guid guid, Version version, out bool bPreventInstallation);
	}

	/// <summary>
	/// This extends the <see cref="IPackageEngine8"/> interface by methods necessary to retrieve data related to import operations.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackageEngine9 : IPackageEngine8, IPackageEngine7, IPackageEngine6, IPackageEngine5, IPackageEngine4, IPackageEngine3, IPackageEngine2, IPackageEngine
	{
		/// <summary>
		/// Retrieves a dictionary with the target paths and the relative typ of packages available at the specified root (recursive).
		/// </summary>
		/// <param name="stRootPathSource">The root path to analyse.</param>
		/// <returns>A <see cref="IEnumerable&lt;IPackageImportContext&gt;"/> containing all detected packages.</returns>
		IEnumerable<IPackageImportContext> GetPackagesForImport(string stRootPathSource);

		/// <summary>
		/// Retrieves a list of components installed (selected) for the specified package (<see cref="IPackageInstallationContext"/>) from the specified root path source.
		/// </summary>
		/// <param name="stRootPathSource">The root path of the target where the package are installed for import operations.</param>
		/// <param name="context">The context of package for which we want to retrieve data.</param>
		/// <returns>An <see cref="IEnumerable&lt;int&gt;"/> containing a list of id of components selected for installation.</returns>
		IEnumerable<int> GetSelectedComponentsFromSource(string stRootPathSource, IPackageInstallationContext context);

		/// <summary>
		/// Retrieves all target directories that where set for the selected context in source.
		/// </summary>
		/// <param name="stRootPathSource">The root path of the target containing the package.</param>
		/// <param name="context">The installation context.</param>
		/// <returns>A <see cref="IDictionary&lt;int, string&gt;"/> that contains the id of the component with associated target directory.</returns>
		IDictionary<int, string> GetTargetDirectoryDefinitionsFromSource(string stRootPathSource, IPackageInstallationContext context);
	}
}
