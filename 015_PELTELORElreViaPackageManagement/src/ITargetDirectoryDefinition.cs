/*
 * Defines a target directory by integer id, with a localized name and description, a flag for
 * prompting the user, and a default value.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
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
