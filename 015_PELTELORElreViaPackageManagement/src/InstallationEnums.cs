/*
 * Declares the enumerations that the package installation interfaces share: item kinds,
 * post-install action kinds, overwrite rules, update types, installation modes, import statuses,
 * designer file handling and cache kinds. Each member is marked with ReleasedEnumMember.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Members use implicit values, so PlugIn is 0 and each later member is one more; inserting a
	/// member in the middle shifts every value after it.
	/// </summary>
	public enum ItemKind
	{
		[ReleasedEnumMember]
		PlugIn,
		[ReleasedEnumMember]
		Library,
		[ReleasedEnumMember]
		DeviceDescription,
		[ReleasedEnumMember]
		VendorDescription,
		[ReleasedEnumMember]
		Profile,
		[ReleasedEnumMember]
		InformationalProfile,
		[ReleasedEnumMember]
		ProfileChange,
		[ReleasedEnumMember]
		File,
		[ReleasedEnumMember]
		AddMenuCommand,
		[ReleasedEnumMember]
		AddToolbarCommand,
		[ReleasedEnumMember]
		AssignShortcut,
		[ReleasedEnumMember]
		AddView,
		[ReleasedEnumMember]
		OnlineHelpFileItem,
		[ReleasedEnumMember]
		OnlineHelpMergeItem,
		[ReleasedEnumMember]
		MenuConfiguration,
		[ReleasedEnumMember]
		ToolbarConfiguration,
		[ReleasedEnumMember]
		KeyboardConfiguration,
		[ReleasedEnumMember]
		VisualizationExtension,
		[ReleasedEnumMember]
		Option,
		[ReleasedEnumMember]
		LibraryProfile,
		[ReleasedEnumMember]
		VisualizationStyle,
		[ReleasedEnumMember]
		ExternalCall,
		[ReleasedEnumMember]
		Folder,
		[ReleasedEnumMember]
		PlugInResourceFile,
		[ReleasedEnumMember]
		InterfaceResourceFile,
		[ReleasedEnumMember]
		GACResourceFile,
		[ReleasedEnumMember]
		OnlineHelpStructureItem,
		[ReleasedEnumMember]
		UnassignShortcut
	}

	/// <summary>
	/// Has a single member, OpenProject, the kind that IPostInstallAction.Kind returns.
	/// </summary>
	public enum PostInstallActionKind
	{
		[ReleasedEnumMember]
		OpenProject
	}

	/// <summary>
	/// Yes and No are the only members that name no version comparison; the other five each name
	/// one, for example TargetVersionSmallerOrEqual joining the smaller and equal cases.
	/// </summary>
	public enum OverwriteOption
	{
		[ReleasedEnumMember]
		Yes,
		[ReleasedEnumMember]
		No,
		[ReleasedEnumMember]
		TargetVersionSmaller,
		[ReleasedEnumMember]
		TargetVersionEqual,
		[ReleasedEnumMember]
		TargetVersionGreater,
		[ReleasedEnumMember]
		TargetVersionSmallerOrEqual,
		[ReleasedEnumMember]
		TargetVersionGreaterOrEqual
	}

	/// <summary>
	/// Type of IUpdateInfo.UpdateType; None is 0, the default value of an unset field.
	/// </summary>
	public enum UpdateType
	{
		[ReleasedEnumMember]
		None,
		[ReleasedEnumMember]
		Commercial,
		[ReleasedEnumMember]
		Free
	}

	/// <summary>
	/// Type of IPackageInstallationContext4.Mode.
	/// </summary>
	public enum InstallationMode
	{
		[ReleasedEnumMember]
		External,
		[ReleasedEnumMember]
		Internal
	}

	/// <summary>
	/// Type of IPackageImportContext.Status.
	/// </summary>
	public enum ImportStatus
	{
		[ReleasedEnumMember]
		Ok,
		[ReleasedEnumMember]
		Incompatible
	}

	public enum PackageDesignerFileOptions
	{
		[ReleasedEnumMember]
		Copy,
		[ReleasedEnumMember]
		Move,
		[ReleasedEnumMember]
		None
	}
	/// <summary>
	/// Used, as a nullable value, by IPackageInstallationContext7.CachesToRebuild and
	/// AddCacheForRebuild.
	/// </summary>
	public enum KindOfCaches
	{
		[ReleasedEnumMember]
		PlugIn,
		[ReleasedEnumMember]
		Library,
		[ReleasedEnumMember]
		Device
	}
}
