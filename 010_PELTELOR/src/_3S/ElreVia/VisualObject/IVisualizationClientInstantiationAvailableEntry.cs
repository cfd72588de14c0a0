using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to provide information on an available visualization or dialog for a project.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationClientInstantiationAvailableEntry : IVisualizationClientInstantiationEntryBase
	{
		/// <summary>
		/// Gets the default behaviour (use default, activated, deactivated) for a given visu client (WebVisu/HMI, version, etc.).
		/// </summary>
		/// <param name="client">
		/// The client for which the behavour should be requested.
		/// </param>
		/// <returns>
		/// The temporary default <see cref="VisualizationClientInstantiationBehaviour"/> for the given client.
		/// </returns>
		VisualizationClientInstantiationBehaviour GetDefaultBehaviourForClient(IVisualizationClientsReference client);
	}

	[ReleasedInterface]
	public interface IVisualizationClientInstantiationAvailableEntry2 : 
		IVisualizationClientInstantiationAvailableEntry
	{
		bool ReferencesStandardInputDialogs {
			get;
		}
	}

	[ReleasedInterface]
	public interface IVisualizationClientInstantiationAvailableEntry3 :
		IVisualizationClientInstantiationAvailableEntry2
	{
		bool ReferencesUserMgmtDialogs {
			get;
		}
	}
}
