using System;
using System.Resources;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Represents a <c>Package.xml</c> dependency entry designating minimum profile dependencies.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IMinimumProfileDependency : IDependency
	{
		/// <summary>
		/// Gets the path of the profile.
		/// </summary>
		/// <value>The <see cref="IPath"/> of the profile.</value>
		IPath Path { get; }
	}
	
	/// <summary>
	/// Represents a <c>Package.xml</c> dependency entry designating minimum plug-in version dependencies.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IMinimumPlugInVersionDependency : IDependency
	{
		/// <summary>
		/// Gets the guid of the plugin.
		/// </summary>
		/// <value>The plug-in guid.</value>
		Guid PlugInGuid { get; }
		/// <summary>
		/// Gets the minimum version of the plug-in.
		/// </summary>
		/// <value>The minimum <see cref="Version"/> of the plug-in.</value>
		Version MinimumVersion { get; }
	}
	
	/// <summary>
	/// Represents a <c>Package.xml</c> dependency entry designating maximum plug-in version dependencies.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IMaximumPlugInVersionDependency : IDependency
	{
		/// <summary>
		/// Gets the guid of the plugin.
		/// </summary>
		/// <value>The plug-in guid.</value>
		Guid PlugInGuid { get; }
		/// <summary>
		/// Gets the maximum version of the plug-in.
		/// </summary>
		/// <value>The maximum <see cref="Version"/> of the plug-in.</value>
		Version MaximumVersion { get; }
	}
}
