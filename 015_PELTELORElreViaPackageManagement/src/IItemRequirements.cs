using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This interface is used for items that have to check environment prerequisites before they are processed.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IItemRequiresEnvironmentPrerequisites
	{
		/// <summary>
		/// Checks the environment prerequisites of the item.
		/// </summary>
		/// <returns>An exception describing the failed prerequisite, or <c>null</c>.</returns>
		Exception AssertEnvironmentPrerequisites();
	}

	/// <summary>
	/// This extends the <see cref="IItemRequiresEnvironmentPrerequisites"/> interface by a context-related check.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IItemRequiresEnvironmentPrerequisites2 : IItemRequiresEnvironmentPrerequisites
	{
		/// <summary>
		/// Checks the environment prerequisites of the item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <returns>An exception describing the failed prerequisite, or <c>null</c>.</returns>
		Exception AssertEnvironmentPrerequisites(IPackageInstallationContext context);
	}

	/// <summary>
	/// This interface is used for items that are processed once per call data value.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IItemRequiresMultipleCalls
	{
		/// <summary>
		/// Gets the call data values.
		/// </summary>
		/// <returns>An array of call data values.</returns>
		string[] GetCallDataValues();
	}

	/// <summary>
	/// This interface is used for items that are installed into a target directory.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IItemRequiresTargetDirectory
	{
		/// <summary>
		/// Gets the identifier of the target directory definition.
		/// </summary>
		/// <seealso cref="ITargetDirectoryDefinition"/>
		int TargetDirectoryId { get; }
	}
}
