using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IProcessExit
	{
		int? Code { get; }
		bool IsError { get; }
		ILocalizedString Message { get; }
	}
}
