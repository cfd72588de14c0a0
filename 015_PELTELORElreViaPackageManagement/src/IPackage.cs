using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This is the main interface representing a package.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackage
	{
		/// <summary>
		/// Gets the package ID.
		/// </summary>
		/// <value>The GUID.</value>
		Guid Id { get; }
		/// <summary>
		/// Gets the version of the package in the form 'n.n.n.n', for example "3.5.11.0"
		/// </summary>
		/// <value>The package version.</value>
		Version Version { get; }
		/// <summary>
		/// Gets the package name.
		/// </summary>
		/// <value>The package name.</value>
		ILocalizedString Name { get; }
		/// <summary>
		/// Gets the package vendor.
		/// </summary>
		/// <value>The package vendor.</value>
		ILocalizedString Vendor { get; }
		/// <summary>
		/// Gets the package copyright.
		/// </summary>
		/// <value>The package copyright.</value>
		ILocalizedString Copyright { get; }
		/// <summary>
		/// Gets the package description.
		/// </summary>
		/// <value>The package description.</value>
		ILocalizedString Description { get; }
		/// <summary>
		/// Gets the package icon.
		/// </summary>
		/// <value>The package icon.</value>
		Icon Icon { get; }
		/// <summary>
		/// Gets the package HTML file.
		/// </summary>
		/// <value>The path to the HTML file within the package to display.</value>
		ILocalizedPath Html { get; }
		/// <summary>
		/// Gets the package license agreement.
		/// </summary>
		/// <value>The location of the package's license agreement.</value>
		ILocalizedPath LicenseAgreement { get; }
		/// <summary>
		/// Gets the version of ElreVia, the installer is able to handle.
		/// </summary>
		/// <value>The required installer version.</value>
		Version RequiredInstallerVersion { get; }
		/// <summary>
		/// Gets the target directory definitons of the package.
		/// </summary>
		/// <returns><see cref="ITargetDirectoryDefinition">Target directory definitions</see> of the package.</returns>
		/// <seealso cref="ITargetDirectoryDefinition"/>
		ITargetDirectoryDefinition[] GetTargetDirectoryDefinitions();

		/// <summary>
		/// Fetches the <see cref="ITargetDirectoryDefinition">ITargetDirectoryDefinition</see> for the given identifier.
		/// </summary>
		/// <returns>The <see cref="ITargetDirectoryDefinition">ITargetDirectoryDefinition</see> identified by <paramref name="nId"/>.</returns>
		/// <exception cref="ArgumentException">Given identifier could not be found in the target directory definition list.</exception>
		/// <seealso cref="ITargetDirectoryDefinition"/>
		ITargetDirectoryDefinition FindTargetDirectoryDefinition(int nId);
		/// <summary>
		/// Gets the components of the package.
		/// </summary>
		/// <returns>An array of <see cref="IComponent">IComponent</see> interfaces, representing the package's <see cref="IComponent">components</see> in the same order as given in the package manifest.</returns>
		/// <seealso cref="IComponent"/>
		IComponent[] Components { get; }

		/// <summary>
		/// Gets the components of the package.
		/// </summary>
		/// <returns>An array of <see cref="IComponent">IComponent</see> interfaces, representing recursively all <see cref="IComponent">components</see>.</returns>
		/// <remarks>Due to <see cref="IComponent.ChildComponents">nested components</see>, <em>all</em> of them are returned.</remarks>
		/// <seealso cref="IComponent"/>
		IComponent[] GetComponentsRecursively();

		/// <summary>
		/// Fetches the <see cref="IComponent">IComponent</see> for the given identifier.
		/// </summary>
		/// <returns>The <see cref="IComponent">IComponent</see> identified by <paramref name="nId"/>.</returns>
		/// <exception cref="ArgumentException">Given identifier could not be found in the component list.</exception>
		/// <seealso cref="IComponent">IComponent</seealso>
		IComponent FindComponent(int nId);
		
		/// <summary>
		/// Performs an assertion that component references are valid.
		/// </summary>
		/// <remarks>
		/// This will cause an <see cref="ArgumentException"/> to be thrown if a <see cref="IComponent"/> references another one that does not exist.
		/// </remarks>
		void AssertValidComponentReferences();
	}

	/// <summary>
	/// Extends the <see cref="IPackage"/> interface by <see cref="IPackage2.ReadMe">ReadMe</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackage2 : IPackage
	{
		/// <summary>
		/// Gets the package read me file.
		/// </summary>
		/// <value>The location of the package's read me file.</value>
		ILocalizedPath ReadMe { get; }
	}

	/// <summary>
	/// Extends the <see cref="IPackage2"/> interface by <see cref="IPackage3.StoreInfo">StoreInfo</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackage3 : IPackage2
	{
		/// <summary>
		/// Gets the package download URL.
		/// </summary>
		/// <value>
		/// The string representing the URL where the package was downloaded from, or <c>null</c> if this package was not downloaded.<br/>
		/// This may contain a placeholder of the form "$(xxx)" which is replaced during the installation wizard.
		/// </value>
		string OriginURL { get; }

		/// <summary>
		/// Gets the additional package store information.
		/// </summary>
		/// <value>The <see cref="IStoreInfo"/> for this package.</value>
		IStoreInfo StoreInfo { get; }
	}

	/// <summary>
	/// Extends the <see cref="IPackage3"/> interface by <see cref="IPackage4.BaseDirectory">BaseDirectory</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackage4 : IPackage3, IPackageDesignEntity
	{
		/// <summary>
		/// Gets or sets the base directory on disk containing the package.
		/// </summary>
		/// <value>The base directory on disk.</value>
		string BaseDirectory { get;set; }
	}

	/// <summary>
	/// Extends the <see cref="IPackage4"/> interface by <see cref="IPackage5.Build">Build</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackage5 : IPackage4
	{
		/// <summary>
		/// Gets the package build number.
		/// </summary>
		/// <value>The package's build number.</value>
		string Build { get; }
	}

	/// <summary>
	/// Extends the <see cref="IPackage5"/> interface by <see cref="IPackage6.Is64BitCompatible">Is64BitCompatible</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackage6 : IPackage5
	{
		/// <summary>
		/// Gets a value that specifies if the package is compatible with 64-bit operating systems.
		/// </summary>
		/// <value>A value that specifies if the package is compatible with 64-bit operating systems.</value>
		bool Is64BitCompatible { get; }
	}

	/// <summary>
	/// Extends the <see cref="IPackage6"/> interface by additional packages.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IPackage7 : IPackage6
	{
		/// <summary>
		/// Gets all the additional packages linked to this one.
		/// </summary>
		/// <returns>An <see cref="IEnumerable&lt;IPackage&gt;"/> list containing the additional packages. This can be empty.</returns>
		/// <remarks>The additional packages are determined evaluating the ids of the components contained in the current package.</remarks>
		IEnumerable<IPackage> AdditionalPackages { get; }

		/// <summary>
		/// Gets all the additional packages linked to this one, recursively.
		/// </summary>
		/// <returns>An <see cref="IEnumerable&lt;IPackage&gt;"/> list containing all the additional packages. This can be empty.</returns>
		/// <remarks>The additional packages are determined evaluating the ids of the components contained in the current package.</remarks>
		IEnumerable<IPackage> AdditionalPackagesRecursively { get; }

		/// <summary>
		/// Merges all the additional packages, updating all components.
		/// </summary>
		void MergeAdditionalPackages(bool bRecursively = false);
	}
}
