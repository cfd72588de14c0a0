using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IStoreInfo
	{
		string SKUNumber { get; }
	}
}
