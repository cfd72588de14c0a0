using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="description">
	/// A package archive has been defined. In addition to the
	/// basic features the content table (p.i. the install info)
	/// is available now. 
	/// </para>
	/// <para type="description">
	///		The install info is a read only object to provide 
	///		general information. It is useful for a UI client. 
	/// </para>
	/// </summary>
	[ReleasedInterface]
	public interface IPackageInstallationInfo3 : IPackageInstallationInfo2
	{
		bool HideInUI { get; }
	}
}
