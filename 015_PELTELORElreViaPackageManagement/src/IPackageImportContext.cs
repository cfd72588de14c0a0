using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPackageImportContext
	{
		IPackageInstallationInfo5 InstallationInfo { get; }
		ImportStatus Status { get; }
		string Reason { get; }
	}
}
