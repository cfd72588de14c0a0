using _3S.ElreVia.Core.Components;
using System.Collections.Generic;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="description">
	/// A package archive has been defined. In addition to the
	/// basic features the content table (p.i. the install info)
	/// is available now. 
	/// </para>
	/// <para type="description">
	///		The install info is a read only object to provide 
	///		general information. It is useful for a UI client. 
	/// </para>
	/// </summary>
	[ReleasedInterface]
	public interface IPackageInstallationInfo2 : IPackageInstallationInfo
	{
		string URL { get; }
		IStoreInfo StoreInfo { get; }
		bool StorePackage { get; }
		IUpdateInfo UpdateInfo { get; }
		IList<IPluginInfo> PluginInfos { get; }
		IList<ILibraryInfo> LibraryInfos { get; }
	}
}
