using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface ITargetDirectoryDefinition
	{
		int Id { get; }
		ILocalizedString Name { get; }
		ILocalizedString Description { get; }
		bool PromptUser { get; }
		string DefaultValue { get; }
	}
}
