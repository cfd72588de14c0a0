using System;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Basic element of the instantiationes an <see cref="IVisualizationClientInstantiation"/> can provide information on all already provided information
	/// related to any given <see cref="IVisualizationClientObject"/>.
	/// The information on a specifc visualization managed by the <see cref="IVisualizationClientObject"/>.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationClientInstantiationEntryBase: IGenericObject, IComparable, IArchivable, ICloneable
	{
		/// <summary>
		/// Gets the visualization (<see cref="IVisualObjectIdentification"/>) the information provided here is related to.
		/// </summary>
		IVisualObjectIdentification Visualization {get;}

		/// <summary>
		/// Gets the <see cref="VisualizationClientInstantiationBehaviour"/> for a given client (WebVisu/HMI, version, etc.).
		/// </summary>
		/// <param name="client">
		/// The client for which the behavour should be requested.
		/// </param>
		/// <returns>
		/// The <see cref="VisualizationClientInstantiationBehaviour"/> for the given client.
		/// </returns>
		VisualizationClientInstantiationBehaviour GetBehaviourForClient(IVisualizationClientsReference client);

		/// <summary>
		/// Sets the <see cref="VisualizationClientInstantiationBehaviour"/> for a given client (WebVisu/HMI, version, etc.).
		/// </summary>
		/// <param name="client">
		/// The client for which the behavour should be requested.
		/// </param>
		/// <param name="behaviour">
		/// The behaviour for the given client (<see cref="VisualizationClientInstantiationBehaviour"/>.
		/// </param>
		void SetBehaviourForClient(IVisualizationClientsReference client, VisualizationClientInstantiationBehaviour behaviour);
	}
}
