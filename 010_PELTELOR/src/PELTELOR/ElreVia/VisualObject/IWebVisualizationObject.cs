using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.Components;


namespace PELTELOR.ElreVia.VisualObject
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
