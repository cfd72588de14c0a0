using System;
using System.Collections.Generic;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to provide the interdependencies of visualization client objects (visualization, alarm handling etc.)
	/// The two instantiating visu clients (webvisu and target visu) each have to provide an implementation for this interface.
	/// The methods of this interface are to be called by all the visualization client objects themselves - not the instantiating client.
	/// A visualization client object is an object, which depends on a given active set of visualization objects and (via a proper implementation of this interface)
	/// all the dependencies onto it.
	/// This means that all visualization client objects (at the moment visualizations and alarm settings) have to be able to store all kind of information, which visu object
	/// has to be activated on which visualization client (webvisu/target visu/any other) for the current project. 
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationClientInstantiation
	{
		/// <summary>
		/// Initializes this instance 
		/// </summary>
		/// <param name="nProjectHandle">
		/// The ID of the current project.
		/// </param>
		/// <param name="gdVisualManager">
		/// The GUID of the <see cref="IVisualManager"/> instance being the central object providing all visualizations for a project.
		/// of the current project.
		/// </param>
		void Initialize(int nProjectHandle, Guid gdVisualManager);

		/// <summary>
		/// Gets the information on the instantiation of visualizations for a complete client.
		/// </summary>
		/// <param name="explictlyConfiguredInformation">
		/// The information stored in a visualization client object. This information is taken directly by the user by making settings
		/// in the corresponding dialogs.
		/// </param>
		/// <returns>
		/// The information on the instantiation of visualizations for a complete client. This information is the collection of all information, that is given by the 
		/// different visualization client objects (visualizations, alarm handling configurations etc.).
		/// </returns>
		IVisualizationClientInstantiationInformation GetInstantiationInformation(IVisualizationClientInstantiationStorage explictlyConfiguredInformation);

		/// <summary>
		/// Gets all available visualization objects/dialogs that are suitable to be instantiated on the current communication partner
		/// </summary>
		/// <returns>
		/// A collection containing entries for all visualization objects/dialogs available for the given project and communication partner.
		/// </returns>
		IVisualizationInstantiationAvailableObjects GetCurrentlyAvailableObjects();
	}

	[ReleasedInterface]
	public interface IVisualizationClientInstantiation2 : IVisualizationClientInstantiation
	{
		/// <summary>
		/// Gets all available instantiation clients (WebVisu versions, specific target visu versions etc.) currently available in the project.
		/// All clients returned have been determined as available for the current project by their corresponding client references stored in the
		/// project (<see cref="IVisualizationClientsReference"/>).
		/// The information on currently available clients can be used to present a detailed list to the user or simply to present a message, that a client version
		/// is not availble for the project (to inform the user upon wrong setups, libary updates or similar cases).
		/// </summary>
		ICollection<IVisualizationClientsReference> GetCurrentlyAvailableClients();
	}
}
