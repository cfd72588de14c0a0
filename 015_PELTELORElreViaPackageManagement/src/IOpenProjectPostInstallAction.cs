using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Provides access to post-installation parameters of type <c>OpenProjectAfterInstall</c>.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IOpenProjectPostInstallAction : IPostInstallAction
	{
		/// <summary>
		/// The Id of the file item.
		/// </summary>
		int? FileItemId { get; }
	}
}
