using System.Security.Permissions;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This interface is used for files that are referenced by any installation <c>Item</c>.
	/// </summary>
	/// <seealso cref="IItem.GetSourceChecksum">GetSourceChecksum</seealso>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFileBasedItem : IItem
	{
		/// <summary>
		/// Gets the path to the file.
		/// </summary>
		/// <seealso cref="IPath"/>
		IPath Path { get; }
	}
	
	/// <summary>
	/// This interface is used for <c>FileItem</c>s, which are files that specify the <see cref="IComponent">component</see> affiliation for their target directory.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFileItem : IItem, IItemRequiresTargetDirectory
	{
		/// <summary>
		/// Gets the path to the source of the file item.
		/// </summary>
		/// <value>The <see cref="IPath">IPath</see> to the ElreVia file.</value>
		IPath Path { get; }

		/// <summary>
		/// Gets the effective target directory of the file item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <param name="bExpand"><c>true</c> to resolve environment variables in directory path, <c>false</c> otherwise.</param>
		/// <returns>The target directory as a string.</returns>
		string GetTargetDirectory(IPackageInstallationContext context, bool bExpand);
	}
	
	/// <summary>
	/// This extends the <see cref="IFileItem">IFileItem</see> interface by the <see cref="IgnoreArchiveFolder">IgnoreArchiveFolder</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFileItem2 : IFileItem
	{
		/// <summary>
		/// Gets a value indicating whether the <c>Archive</c> folder should be ignored if the item is a project file.
		/// </summary>
		/// <value><c>true</c> to ignore the <c>Archive</c> folder, <c>false</c> otherwise.</value>
		bool IgnoreArchiveFolder { get; }
	}

	/// <summary>
	/// This extends the <see cref="IFileItem2">IFileItem2</see> interface by the <em>Overwrite</em> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFileItem3 : IFileItem2
	{
		/// <summary>
		/// Gets the overwrite option of the file item.
		/// </summary>
		/// <value>The overwrite option of the file item.</value>
		IOverwrite Overwrite { get; }
}

	/// <summary>
	/// This extends the <see cref="IFileItem3">IFileItem3</see> interface by the <see cref="TargetFolder">TargetFolder</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFileItem4 : IFileItem3, IPackageDesignEntity
	{
		/// <summary>
		/// The target subdirectory of the file item.
		/// </summary>
		/// <value>This can be an empty string, indicating that the directory that is defined in <see cref="IItemRequiresTargetDirectory.TargetDirectoryId">TargetDirectoryId</see> is to be used.</value>
		string TargetFolder { get;set; }
	}

	/// <summary>
	/// This extends the <see cref="IFileItem4">IFileItem4</see> interface by the <see cref="Id">Id</see> field and the method <see cref="GetTargetPath"/>
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFileItem5 : IFileItem4
	{
		/// <summary>
		/// The Id of the file item.
		/// </summary>
		int? Id { get; }

		/// <summary>
		/// Gets the effective target path of the file item.<br/>
		/// This consists of <see cref=" IFileItem.GetTargetDirectory(IPackageInstallationContext, bool)">GetTargetDirectory</see> and the <see cref=" IFileItem.Path">FileName</see>.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <returns>The target path as a string.</returns>
		string GetTargetPath(IPackageInstallationContext context);
	}


	/// <summary>
	/// This interface is used for Folders in a project folder.
	/// </summary>
	/// <seealso cref="IItem.GetSourceChecksum">GetSourceChecksum</seealso>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFolderItem : IItem, IItemRequiresTargetDirectory
	{
		/// <summary>
		/// Gets the path to the folder.
		/// </summary>
		/// <seealso cref="IPath"/>
		IPath Path { get; }

		/// <summary>
		/// Gets the effective target directory of the file item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <param name="bExpand"><c>true</c> to resolve environment variables in directory path, <c>false</c> otherwise.</param>
		/// <returns>The target directory as a string.</returns>
		string GetTargetDirectory(IPackageInstallationContext context, bool bExpand);

		/// <summary>
		/// Gets a value indicating whether the <c>Archive</c> folder should be ignored if the folder is the project folder.
		/// </summary>
		/// <value><c>true</c> to ignore the <c>Archive</c> folder, <c>false</c> otherwise.</value>
		bool IgnoreArchiveFolder { get; }
	}
	
	/// <summary>
	/// This extends the <see cref="IFolderItem">IFolderItem</see> interface by the <see cref="TargetFolder">TargetFolder</see> field.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IFolderItem2 : IFolderItem
	{
		/// <summary>
		/// Gets or sets the target subdirectory of the folder item.
		/// </summary>
		/// <value>This value can be an empty string, indicating that the directory that is defined in <see cref="IItemRequiresTargetDirectory.TargetDirectoryId">TargetDirectoryId</see> is to be used.</value>
		string TargetFolder { get; set; }
	}
}
