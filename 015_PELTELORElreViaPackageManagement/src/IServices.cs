using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Extends the <see cref="IExternalCode"/> interface by keeping a path in sync with any project archival relations.
	/// </summary>
	[ReleasedInterface]
	public interface IExternalCode2 : IExternalCode
	{
		/// <summary>
		/// Occurs when a project path was changed.
		/// </summary>
		event PathChangedEventHandler PathChanged;
	}

	/// <summary>
	/// Provides display information about a library.
	/// </summary>
	[ReleasedInterface]
	public interface ILibraryInfo
	{
		/// <summary>
		/// Designates a translatable name, that is displayed in (a) view(s).
		/// </summary>
		string DisplayName { get; }
	}
}
