using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IProfileSelectionList
	{
		bool Hide { get; }
		bool ActiveProfileOnly { get; }
		string[] Profiles { get; }
	}
}
