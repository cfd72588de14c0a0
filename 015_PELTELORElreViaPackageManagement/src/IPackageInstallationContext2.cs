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
	public interface IPackageInstallationContext2
		: IPackageInstallationContext
	{
		void EnqueueFinalization(IItem item, FinalizationDelegate finalizationDelegate, object finalizationData);
	}
}
