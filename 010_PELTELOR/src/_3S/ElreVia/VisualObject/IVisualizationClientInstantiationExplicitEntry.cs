using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to handle information on explicitly settable instantiation settings for visualizations.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationClientInstantiationExplicitEntry: IVisualizationClientInstantiationEntryBase
	{
		/// <summary>
		/// Gets the locally unique ID of this instance.
		/// The ID is eqal to the one of the <see cref="IVisualizationClientInstantiationStorage"/> containing it
		/// </summary>
		long Id {get;}
	}


	[ReleasedInterface]
	public interface IVisualizationClientInstantiationExplicitEntry2 : 
		IVisualizationClientInstantiationExplicitEntry
	{
		/// <summary>
		/// Gets or sets the number of instances used for this visualization
		/// </summary>
		int NumberOfInstances {
			get;
			set;
		}
	}
}
