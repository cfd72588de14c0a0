using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Contains information to identify a VisualObject.
	/// </summary>
	/// <remarks>
	/// This interface is the 'transient' counterpart of the persistent VisuManagerObject.
	/// Compared to the VisuManagerObject, the information isn't part of the actual VisuManagerObject.
	/// </remarks>
	[ReleasedInterface]
	public interface IVisualObjectIdentification
	{
		Guid ObjectGuid { get; set; }
		string LibraryDisplayName { get; set; }

		void Clear();
	}

	[ReleasedInterface]
	public interface IVisualObjectIdentification2 : IVisualObjectIdentification
	{
		string ObjectName { get; set; }
	}

	[ReleasedInterface]
	public interface IVisualObjectId
	{
		int ProjectHandle { get; }
		Guid VisualObject { get; }
	}
}
