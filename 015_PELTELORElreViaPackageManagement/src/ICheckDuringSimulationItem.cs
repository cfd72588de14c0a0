using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This interface is used for items that are checked during an installation simulation.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ICheckDuringSimulationItem : IItem
	{
		/// <summary>
		/// Simulates the creation of the item.
		/// </summary>
		[Obsolete("Use ICheckDuringSimulationItem2.SimulateCreateTarget(IPackageInstallationContext, out bool, out bool) instead.")]
		void SimulateCreateTarget(IPackageInstallationContext context, out bool bNeedRestart);
		/// <summary>
		/// Simulates the overwriting of the item.
		/// </summary>
		[Obsolete("Use ICheckDuringSimulationItem2.SimulateOverwriteTarget(IPackageInstallationContext, out bool, out bool) instead.")]
		void SimulateOverwriteTarget(IPackageInstallationContext context, out bool bNeedRestart);
		/// <summary>
		/// Simulates the deletion of the item.
		/// </summary>
		[Obsolete("Use ICheckDuringSimulationItem2.SimulateDeleteTarget(IPackageInstallationContext, out bool, out bool) instead.")]
		void SimulateDeleteTarget(IPackageInstallationContext context, out bool bNeedRestart);
	}

	/// <summary>
	/// This extends the <see cref="ICheckDuringSimulationItem"/> interface by the option protection indication.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ICheckDuringSimulationItem2 : ICheckDuringSimulationItem
	{
		/// <summary>
		/// Simulates the creation of the item.
		/// </summary>
		void SimulateCreateTarget(IPackageInstallationContext context, out bool bNeedRestart, out bool bNeedOptionProtection);
		/// <summary>
		/// Simulates the overwriting of the item.
		/// </summary>
		void SimulateOverwriteTarget(IPackageInstallationContext context, out bool bNeedRestart, out bool bNeedOptionProtection);
		/// <summary>
		/// Simulates the deletion of the item.
		/// </summary>
		void SimulateDeleteTarget(IPackageInstallationContext context, out bool bNeedRestart, out bool bNeedOptionProtection);
	}
}
