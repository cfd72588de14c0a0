using Win = System.Windows.Forms;
using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="description">
	///		This interface provides methods which will be called by
	///		the package manager when a notification to a user interface
	///		is appropriate.
	///		The package manager will delegate this calls to the 
	///		default implementation. Developers who want to implement
	///		their own UI must overwrite it.
	/// </para>
	/// </summary>
	[ReleasedInterface]
	public interface IPackageUIService
	{
		void ShowPackageManager(Win.IWin32Window owner);
		[Obsolete("Use IPackageUIService2.ShowInstallationWizard instead.")]
		Win.DialogResult ShowInstallationWizard(Win.IWin32Window owner, IPackageInstallationContext context);
		Win.DialogResult ShowUninstallationWizard(Win.IWin32Window owner, IPackageInstallationContext[] contexts);
	}
}
