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
	public interface IPackageInstallationContext7 : IPackageInstallationContext6
	{
		/// <summary>
		/// Use this to specify the caches which should be updated e.g. in option "PostInstallActions"
		/// if the caches inside the plugins are not updated (the cache e.g. of the plugin is not updated 
		/// in the method "GetUiObjects")
		/// </summary>
		KindOfCaches? CachesToRebuild { get; }

		void AddCacheForRebuild(KindOfCaches cache);

		event EventHandler<LogHandledItemExceptionEventArgs> LogHandledItemException;
	}
}
