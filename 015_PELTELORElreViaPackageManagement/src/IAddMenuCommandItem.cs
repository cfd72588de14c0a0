using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IAddMenuCommandItem
	{
	}
}
