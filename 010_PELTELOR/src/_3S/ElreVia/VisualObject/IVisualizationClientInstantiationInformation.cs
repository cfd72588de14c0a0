using System;
using System.Collections.Generic;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to provide the information on the instantiation of visualization for a specific visualization client (e.g. WebVisu/HMI).
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationClientInstantiationInformation
	{
		/// <summary>
		/// Gets all active Visualizations for a given project and visualization client.
		/// </summary>
		/// <param name="nProjectHandle">
		/// The project reference value.
		/// </param>
		/// <param name="gdVisualizationClient">
		/// The GUID of the visualization client result to be queried (WebVisu/HMI/etc.)
		/// </param>
		ICollection<IVisualObjectId> GetActiveVisualizationsForClient(int nProjectHandle, Guid gdVisualizationClient);
	}

	[ReleasedInterface]
	public interface IVisualizationClientInstantiationInformation2 : 
		IVisualizationClientInstantiationInformation
	{
		bool StandardInputDialogsReferenced(int nProjectHandle, Guid gdVisualizationClient);
	}
	[ReleasedInterface]
	public interface IVisualizationClientInstantiationInformation3 :
		IVisualizationClientInstantiationInformation2
	{
		bool UserManagementDialogsReferenced(int nProjectHandle, Guid gdVisualizationClient);
	}
	
	[ReleasedInterface]
	public interface IVisualizationClientInstantiationInformation4 :
		IVisualizationClientInstantiationInformation3
	{
		Dictionary<IVisualObjectId, int> GetNumbersOfInstances(int nProjectHandle, Guid gdVisualizationClient);
	}
}
