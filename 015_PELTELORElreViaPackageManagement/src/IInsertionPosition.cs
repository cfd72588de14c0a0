using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Allows to specify the insertion position of ElreVia commands. This is done in form of a paths of insertion popups.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface IInsertionPath
	{
		/// <summary>
		/// Gets an array of popups that specify the insertion.
		/// </summary>
		/// <value>The array of popups.</value>
		IPopup[] Popups { get; }
	}
	
	/// <summary>
	/// Specifies the insertion position of a to be customized command.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute"/>.
	/// </remarks>
	[ReleasedInterface]
	public interface ICommandInsertionPosition
	{
		/// <summary>
		/// Designates the position where to insert the new command.
		/// </summary>
		/// <value>The insertion position.</value>
		Where Where { get; } 
		/// <summary>
		/// Specifies the insertion position by means of an existing command.
		/// </summary>
		/// <value>The command's GUID.</value>
		/// <seealso cref="CmdId"/>
		/// <seealso cref="Guid"/>
		Guid CommandGuid { get; }
	}	
}
