using System;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to handle information on explicitly settable instantiation settings for visualizations and their dependencies.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationClientInstantiationStorage: IGenericObject, IComparable, IArchivable, ICloneable
	{
		/// <summary>
		/// Tries to get the <see cref="IVisualizationClientInstantiationExplicitEntry"/> corresponding to a given visualization.
		/// If no entry for the given visu exists, false is returned and no entry is returned.
		/// </summary>
		/// <param name="identification">
		/// The identification of the visualization for which the settings are requested.
		/// </param>
		/// <param name="storedEntry">
		/// The found entry for the given visu (out). In case, no entry is found this parameter contains a null reference.
		/// </param>
		/// <returns>
		/// True 
		/// </returns>
		bool TryGetEntry(IVisualObjectIdentification identification, out IVisualizationClientInstantiationExplicitEntry storedEntry);

		/// <summary>
		/// Creates and adds a new entry to this storage containing an default entry for a visualization specified by its identification.
		/// The method throws exceptions if
		///  - the specified <see cref="IVisualObjectIdentification"/> is null 
		///  - there is already an entry for the specified <see cref="IVisualObjectIdentification"/>
		/// All created entries are assigned locally unique IDs, that can be requested using the property <see cref="IVisualizationClientInstantiationExplicitEntry.Id"/>.
		/// </summary>
		/// <param name="identification">
		/// The identification of the visualization for which the settings are requested.
		/// </param>
		/// <returns>
		/// The created entry containing the default entry for the given visualization.
		/// </returns>
		IVisualizationClientInstantiationExplicitEntry CreateAndAddEntry(IVisualObjectIdentification identification);

		/// <summary>
		/// Gets the debug information entry (<see cref="IVisualizationClientInstantiationExplicitEntry"/>) specified by its locally unqiue ID.
		/// </summary>
		/// <param name="iId">
		/// The ID of debug information entry requested.
		/// </param>
		/// <returns>
		/// The debug information entry requested.
		/// </returns>
		IVisualizationClientInstantiationExplicitEntry GetEntryById(long iId);

		/// <summary>
		/// Gets an array containging the locally unqiue IDs of all entries in this store.
		/// </summary>
		long[] GetEntryIds();

		/// <summary>
		/// This method is to be called, whenever the information contained in another container is to be updated. 
		/// The store updates its entries by requesting current <see cref="IVisualizationClientInstantiation"/> implementations from the compiler and using
		/// these dependency information to extent its entries and to find updated dependency information from.
		/// </summary>
		void UpdateEntries();

		/// <summary>
		/// Gets true, if the default parameter settings of the service <see cref="IVisualizationClientInstantiation"/> are to be used for a given client.
		/// </summary>
		/// <param name="client">
		/// An instance of the client GUID specifying the client the information should be determined for.
		/// </param>
		/// <returns>
		/// True if default settings are to be used; false otherwise
		/// </returns>
		bool UseDefaultBehaviourForClient(IVisualizationClientsReference client);

		/// <summary>
		/// Sets the information, that the default parameter settings of the service <see cref="IVisualizationClientInstantiation"/> are to be used for a given client.
		/// </summary>
		/// <param name="client">
		/// An instance of the client GUID specifying the client the information should be set for.
		/// </param>
		/// <param name="bUseDefault">
		/// If true the default parameter settings of the service <see cref="IVisualizationClientInstantiation"/> are to be used; 
		/// the information is cleared otherwise.
		/// </param>
		void SetUseDefaultBehaviourForClient(IVisualizationClientsReference client, bool bUseDefault);
	}
}
