/*
 * An action run after installation, with its kind, text forms of kind and data, an execution mode,
 * and Execute, which takes the installation context.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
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
