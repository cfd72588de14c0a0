/*
 * Reports the outcome of a package import: the package's installation info, an Ok or Incompatible
 * status, and a reason text.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPackageImportContext
	{
		IPackageInstallationInfo5 InstallationInfo { get; }
		ImportStatus Status { get; }
		string Reason { get; }
	}
}
