using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Tag marking the owner of a user management
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IUserManagementTag
	{
		/// <summary>
		/// Guid of the owning object
		/// </summary>
		Guid OwnerGuid
		{ get; set; }
	}
}
