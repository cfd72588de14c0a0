using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPostInstallAction
	{
		PostInstallActionKind Kind { get; }
		string GetKindText();
		string GetDataText();
		ExecutionMode ExecutionMode { get; }

		void Execute(IPackageInstallationContext context);
	}
}
