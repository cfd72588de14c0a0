using System.Collections.Generic;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to provide the information on all communication partners (e.g. WebVisu clients (HMIs) or any version
	/// of a target visualization) on which property objects (<see cref="IVisualizationClientObject"/>) may be instantiated that are provided by an <see cref="IVisualizationClientInstantiation"/>.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationInstantiationAvailableObjects
	{
		/// <summary>
		/// Gets the entries containing information on the possibly referencable visualization including information on the
		/// instantiation behaviour for that visualization.
		/// </summary>
		ICollection<IVisualizationClientInstantiationAvailableEntry> AvailableEntries{
			get;
		}

		/// <summary>
		/// Gets the <see cref="IVisualizationClientsReference"/> for all clients (webvisu or any visu client) being currently available in the project.
		/// Depending on the current configuration (of hmi clients or web visu settings), such a client may not be available at all.
		/// </summary>
		ICollection<IVisualizationClientsReference> CurrentlyAvailableClients {
			get;
		}
	}
}
