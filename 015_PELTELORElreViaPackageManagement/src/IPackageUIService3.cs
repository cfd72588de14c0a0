using System.Collections.Generic;
using Win = System.Windows.Forms;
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
	/// <para>
	/// This interface adds the parameter 'bAutomaticInstallation' to some methods.
	/// </para>
	/// </summary>
	[ReleasedInterface]
	public interface IPackageUIService3 : IPackageUIService2
	{
		Win.DialogResult ShowInstallationWizard(Win.IWin32Window owner, IPackageInstallationContext context, string packageFile, bool bAutomaticInstallation);
		Win.DialogResult ShowInstallationWizard(Win.IWin32Window owner, IEnumerable<IPackageInstallationContext> contexts, IEnumerable<string> packageFiles);
	}
}
