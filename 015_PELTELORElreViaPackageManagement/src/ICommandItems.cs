using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Represents a <c>Package.xml</c> entry adding a command.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IAddCommandItem : IItem
	{
		/// <summary>
		/// Gets the GUID of the command to add.
		/// </summary>
		Guid CommandGuid { get; }
		/// <summary>
		/// Gets the insertion path of the command.
		/// </summary>
		ILocalizedString InsertionPath { get; }
		/// <summary>
		/// Gets the insertion position of the command.
		/// </summary>
		ICommandInsertionPosition InsertionPosition { get; }
		/// <summary>
		/// Gets a value indicating whether the command begins a new group.
		/// </summary>
		bool BeginGroup { get; }
	}

	/// <summary>
	/// This extends the <see cref="IAddMenuCommandItem"/> interface by the <see cref="InsertionPath2"/> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IAddMenuCommandItem2 : IAddMenuCommandItem, IAddCommandItem, IItemRequiresTargetProfile, IItemRequiresMultipleCalls
	{
		/// <summary>
		/// Gets the insertion path of the command as popups.
		/// </summary>
		IInsertionPath InsertionPath2 { get; }
	}

	/// <summary>
	/// Represents a <c>Package.xml</c> entry adding a view.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IAddViewItem : IItem
	{
		/// <summary>
		/// Gets the GUID of the view factory.
		/// </summary>
		Guid ViewFactoryGuid { get; }
	}

	/// <summary>
	/// Represents a <c>Package.xml</c> entry assigning a shortcut to a command.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IAssignShortcutItem : IItem, IItemRequiresTargetProfile, IItemRequiresMultipleCalls
	{
		/// <summary>
		/// Gets the GUID of the command.
		/// </summary>
		Guid CommandGuid { get; }
		/// <summary>
		/// Gets the shortcut to assign.
		/// </summary>
		Shortcut Shortcut { get; }
	}

	/// <summary>
	/// Represents a <c>Package.xml</c> entry referring to a command configuration file.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ICommandConfigurationItem : IItem
	{
		/// <summary>
		/// Gets the path of the command configuration file.
		/// </summary>
		IPath Path { get; }
		/// <summary>
		/// Gets the profile the configuration applies to.
		/// </summary>
		string Profile { get; }
	}
}
