using System;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to provide a collection of visualizations for an application.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationCollector
	{
		/// <summary>
		/// Initializes the instance.
		/// </summary>
		/// <param name="nProjectHandle">
		/// The ProjectID of the project containing the visualizations to be collected.
		/// </param>
		/// <param name="gdApplication">
		/// The GUID of the application being the start of the visualization search.
		/// </param>
		/// <param name="bIncludeReferences">
		/// If set to true, also visualizations being referenced by a visualization existing for the
		/// given application are referenced; else only visualizations being available
		/// for the application directly will be referenced.
		/// </param>
		/// <param name="bCollectDialogsSeparately">
		/// This value should be set to "true" if dialogs referenced by <see cref="VisuDialog"/> elements should
		/// be collected separately (as they require special instantiation mechanisms on the IEC application).
		/// </param>
		void Initialize(int nProjectHandle, Guid gdApplication, bool bIncludeReferences, bool bCollectDialogsSeparately);

		/// <summary>
		/// Gets all visualizations available/referenced for the initiating application.
		/// </summary>
		IVisualObjectId[] VisualizationsToInstantiate{
			get;
		}

		/// <summary>
		/// Gets all dialogs available/referenced for the initiating application.
		/// </summary>
		IVisualObjectId[] DialogsToInstantiate{
			get;
		}
	}
}
