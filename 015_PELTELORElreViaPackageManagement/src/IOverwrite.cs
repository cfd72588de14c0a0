using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This interface is used to specify the file overwrite behavior of package file items.
	/// <br/><br/>
	/// The intended feature behind this overwrite option is to provide different installation flows based on
	/// the condition whether an overwrite target file already exists or not.<br/>
	/// E.g., this can be used to overwrite an existing file regardless of its version, or
	/// to (re)install a certain file version, if it is not already installed.
	/// </summary>
	[ReleasedInterface]
	public interface IOverwrite
	{
		/// <summary>
		/// Gets the overwrite option.
		/// </summary>
		OverwriteOption Option { get; }

		/// <summary>
		/// Designates the version used by the overwrite option.
		/// </summary>
		/// <value>The usage of the designated version depends on the <see cref="Option"/> special value
		/// <see cref="OverwriteOption.OnlyIfVersionIsLowerOrNotExisting"/>. In this context, it is the version to compare with the target file version.
		/// For the other overwrite options, this member is ignored and can be set to <see cref="Version.Undefined"/>.</value>
		Version Version { get; }
	}
}
