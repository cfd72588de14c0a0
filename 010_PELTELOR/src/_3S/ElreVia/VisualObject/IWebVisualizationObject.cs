using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Web Visualization object in a web visualization application's project model.
	/// </summary>
	[ReleasedInterface]
	public interface IWebVisualizationObject: IObject
	{
		/// <summary>
		/// Gets the instance implementing all view settings of the web visu object.
		/// </summary>
		IWebVisualizationViewSettings ViewSettings {get;}
	}
}
