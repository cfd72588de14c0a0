using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Called before the visualization transfer.
	/// Reason: Having active table header political visible. After removing political visible - we could get wrong widths.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITableElementDataArrayUpdater
	{
		/// <summary>
		/// Call after compiling
		/// </summary>
		void UpdateDataArray(IVisualElem visualElem, Guid guidOwningObject);

		/// <summary>
		/// Tests if size declaration of local members has changed
		/// </summary>
		bool HasArrayDeclarationChanged(IVisualElem visualElem, Guid guidOwningObject);
	}
}
