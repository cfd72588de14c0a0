using System.Globalization;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Represents a <c>Package.xml</c> entry referring to an <em>Online Help</em> topic file.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IOnlineHelpFileItem : IItem
	{
		/// <summary>
		/// Gets the culture of the help topic file.
		/// </summary>
		/// <value>The <see cref="CultureInfo"/>.</value>
		CultureInfo Culture { get; }
		/// <summary>
		/// Gets the path of the help topic file.
		/// </summary>
		/// <value>The <see cref="IPath"/> to the help topic file.</value>
		IPath Path { get; }
	}
	
	
	/// <summary>
	/// Represents a <c>Package.xml</c> entry referring to an <em>Online Help</em> merge file.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IOnlineHelpMergeItem : IItem, IItemRequiresTargetProfile
	{
		/// <summary>
		/// Gets the path of the help merge file.
		/// </summary>
		/// <value>The <see cref="IPath"/> to the help merge file.</value>
		IPath Path { get; }
	}

	/// <summary>
	/// Represents a <c>Package.xml</c> entry referring to an <em>Online Help</em> structure file.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IOnlineHelpStructureItem : IItem, IItemRequiresTargetProfile
	{
		/// <summary>
		/// Gets the path of the help structure file.
		/// </summary>
		/// <value>The <see cref="IPath"/> to the help structure file.</value>
		IPath Path { get; }
	}	
}
