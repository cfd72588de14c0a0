using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Represents a <c>Package.xml</c> entry calling an external process.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IExternalCallItem : IItem, IItemShouldBeExecutedUnconditionally
	{
		/// <summary>
		/// Gets the process to call on installation.
		/// </summary>
		IProcessInfo Installation { get; }
		/// <summary>
		/// Gets the process to call on uninstallation.
		/// </summary>
		IProcessInfo Uninstallation { get; }
	}

	/// <summary>
	/// Refers to external code in an assembly.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IExternalCode
	{
		/// <summary>
		/// Gets the path of the assembly.
		/// </summary>
		IPath AssemblyPath { get; }
		/// <summary>
		/// Gets the name of the type in the assembly.
		/// </summary>
		string AssemblyType { get; }
	}

	/// <summary>
	/// Represents a <c>Package.xml</c> dependency entry checked by external code.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IExternalDependency : IDependency
	{
		/// <summary>
		/// Gets the external code of the dependency.
		/// </summary>
		IExternalCode ExternalCode { get; }
	}
}
