using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IOptionItem
	{
		string Key { get; }

		object Value { get; }
	}
}
