using System;
using System.Collections.Generic;
using System.Resources;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This is the interface base for all items that are installed/uninstalled by the installation engine.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IItem
	{
		/// <summary>
		/// Gets the kind of item.
		/// </summary>
		/// <value>One of the defined <see cref="ItemKind"/> values.</value>
		ItemKind Kind { get; }
		/// <summary>
		/// Gets the kind of item as text.
		/// </summary>
		/// <value>The kind of item as text.</value>
		string GetKindText();
		/// <summary>
		/// Gets a descriptive text for the item.
		/// </summary>
		/// <returns>The item data text.</returns>
		string GetDataText();
		/// <summary>
		/// Gets the ID of the item data.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <returns>The item data ID, or an empty string if no ID exists.</returns>
		/// <seealso cref="GetSourceChecksum"/>
		/// <seealso cref="GetTargetChecksum"/>
		string GetDataId(IPackageInstallationContext context);

		/// <summary>
		/// Gets the checksum of the item in the installation source (typically the package).
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <returns>The checksum of the item in the installation source.</returns>
		/// <seealso cref="GetDataId">ID of the item data</seealso>
		/// <seealso cref="GetTargetChecksum"/>
		string GetSourceChecksum(IPackageInstallationContext context);
		/// <summary>
		/// Gets the checksum of the item in the installation target (typically the installation profile).
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <returns>The checksum of the item in the installation target, or an empty string if no checksum could be provided.</returns>
		/// <seealso cref="GetDataId">ID of the item data</seealso>
		/// <seealso cref="GetSourceChecksum"/>
		string GetTargetChecksum(IPackageInstallationContext context);
		/// <summary>
		/// Performs the creation of the item.
		/// </summary>
		/// <param name="context">The installation context. </param>
		/// <param name="bNeedRestart">Where to store the indication, if a restart is needed after the operation.</param>
		/// <remarks>Calling <see cref="CreateTarget">CreateTarget</see> is also supposed to log the according info and manage exit severity.</remarks>
		/// <exception cref="OperationCanceledException">The item operation was canceled by the user.</exception>
		[Obsolete("Use IItem2.CreateTarget(IPackageInstallationContexst, out bool, out bool) instead.")]
		void CreateTarget(IPackageInstallationContext context, out bool bNeedRestart);
		/// <summary>
		/// Performs the overwriting of the item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <param name="bNeedRestart">Where to store the indication, if a restart is needed after the operation.</param>
		/// <remarks>Calling <see cref="OverwriteTarget">OverwriteTarget</see> is also supposed to log the according info and manage exit severity.</remarks>
		/// <exception cref="OperationCanceledException">The item operation was canceled by the user.</exception>
		[Obsolete("Use IItem2.OverwriteTarget(IPackageInstallationContexst, out bool, out bool) instead.")]
		void OverwriteTarget(IPackageInstallationContext context, out bool bNeedRestart);
		/// <summary>
		/// Performs the deletion of the item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <param name="bNeedRestart">Where to store the indication, if a restart is needed after the operation.</param>
		/// <remarks>Calling <see cref="DeleteTarget">DeleteTarget</see> is also supposed to log the according info and manage exit severity.</remarks>
		/// <exception cref="OperationCanceledException">The item operation was canceled by the user.</exception>
		[Obsolete("Use IItem2.DeleteTarget(IPackageInstallationContexst, out bool, out bool) instead.")]
		void DeleteTarget(IPackageInstallationContext context, out bool bNeedRestart);
	}

	/// <summary>
	/// Extends the <see cref="IItem"/> interface and provides additional methods used during package installation and uninstallation.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IItem2 : IItem
	{
		/// <summary>
		/// Checks whether the current user has the necessary privileges to process the item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <returns>A value indicating that the operating system requires elevated privileges to complete the operation</returns>
		bool RequiresElevation(IPackageInstallationContext context);
		
		/// <summary>
		/// Performs the creation of the item.
		/// </summary>
		/// <param name="context">The installation context. </param>
		/// <param name="bNeedRestart">Where to store the indication, if a restart is needed after the operation.</param>
		/// <param name="bNeedOptionProtection">Where to store the indication, if option protection is needed after the operation.</param>
		/// <remarks>Calling <see cref="CreateTarget">CreateTarget</see> is also supposed to log the according info and manage exit severity.</remarks>
		/// <exception cref="OperationCanceledException">The item operation was canceled by the user.</exception>
		void CreateTarget(IPackageInstallationContext context, out bool bNeedRestart, out bool bNeedOptionProtection);
		/// <summary>
		/// Performs the overwriting of the item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <param name="bNeedRestart">Where to store the indication, if a restart is needed after the operation.</param>
		/// <remarks>Calling <see cref="OverwriteTarget">OverwriteTarget</see> is also supposed to log the according info and manage exit severity.</remarks>
		/// <exception cref="OperationCanceledException">The item operation was canceled by the user.</exception>
		void OverwriteTarget(IPackageInstallationContext context, out bool bNeedRestart, out bool bNeedOptionProtection);
		/// <summary>
		/// Performs the deletion of the item.
		/// </summary>
		/// <param name="context">The installation context.</param>
		/// <param name="bNeedRestart">Where to store the indication, if a restart is needed after the operation.</param>
		/// <remarks>Calling <see cref="DeleteTarget">DeleteTarget</see> is also supposed to log the according info and manage exit severity.</remarks>
		/// <exception cref="OperationCanceledException">The item operation was canceled by the user.</exception>
		void DeleteTarget(IPackageInstallationContext context, out bool bNeedRestart, out bool bNeedOptionProtection);
	}

	[ReleasedInterface]
	public interface IItem3 : IItem2
	{
		string NativeKindText { get; }

		IEnumerable<string> LocalizedKindTexts { get; }
	}
}
