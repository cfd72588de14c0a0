using System.Drawing;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Represents a component of a package.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IComponent
	{
		/// <summary>
		/// Gets the component ID.
		/// </summary>
		int Id { get; }
		/// <summary>
		/// Gets the component name.
		/// </summary>
		ILocalizedString Name { get; }
		/// <summary>
		/// Gets the component description.
		/// </summary>
		ILocalizedString Description { get; }
		/// <summary>
		/// Gets the component icon.
		/// </summary>
		Icon Icon { get; }
		/// <summary>
		/// Gets a value indicating whether the component can be selected.
		/// </summary>
		bool Selectable { get; }
		/// <summary>
		/// Gets a value indicating whether the component is selected by default.
		/// </summary>
		bool SelectedByDefault { get; }
		/// <summary>
		/// Gets the parent component.
		/// </summary>
		IComponent ParentComponent { get; }
		/// <summary>
		/// Gets the nested components.
		/// </summary>
		IComponent[] ChildComponents { get; }
		/// <summary>
		/// Gets the components required by this component.
		/// </summary>
		IComponent[] RequiredComponents { get; }
		/// <summary>
		/// Gets the dependencies of the component.
		/// </summary>
		IDependency[] Dependencies { get; }
		/// <summary>
		/// Gets the items of the component.
		/// </summary>
		IItem[] Items { get; }
	}

	/// <summary>
	/// This extends the <see cref="IComponent"/> interface by the <see cref="ProfileSelectionList"/> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IComponent2 : IComponent
	{
		/// <summary>
		/// Gets the profile selection list of the component.
		/// </summary>
		IProfileSelectionList ProfileSelectionList { get; }
	}

	/// <summary>
	/// This extends the <see cref="IComponent2"/> interface by the <see cref="Package"/> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IComponent3 : IComponent2
	{
		/// <summary>
		/// Gets the package containing the component.
		/// </summary>
		IPackage3 Package { get; }
	}

	/// <summary>
	/// This extends the <see cref="IComponent4"/> interface by the <see cref="PostInstallActions"/> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IComponent5 : IComponent4, IComponent3, IPackageDesignEntity
	{
		/// <summary>
		/// Gets the post-installation actions of the component.
		/// </summary>
		IPostInstallAction[] PostInstallActions { get; }
	}
}
