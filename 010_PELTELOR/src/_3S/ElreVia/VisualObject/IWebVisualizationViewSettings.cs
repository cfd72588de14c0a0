using System.Drawing;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to configure a project's webvisualization environment.
	/// </summary>
	[ReleasedInterface]
	public interface IWebVisualizationViewSettings
	{
		/// <summary>
		/// Gets or sets the start visualization to be used by the web visu environment.
		/// </summary>
		string StartVisu {get;set;}

		/// <summary>
		/// Gets or sets the file name to be used for the HTM file of the web visu.
		/// </summary>
		string HtmFileName {set; get;}

		/// <summary>
		/// Gets or sets the update rate to be set for the compiled web visualization (e.g. 250).
		/// </summary>
		int UpdateRate{set; get;}

		/// <summary>
		/// Gets or sets the communication buffer size to be set for the compiled web visualization (e.g. 4096).
		/// </summary>
		int CommBufferSize{set; get;}

		/// <summary>
		/// Gets or sets whether the web visu client (calling the htm file) is to fit the screen size.
		/// </summary>
		bool BestFit{set; get;}

		/// <summary>
		/// Gets or sets the mode determining the size of the web visu client
		/// </summary>
		VisualClientSizeMode ClientSizeMode { set; get; }

		/// <summary>
		/// Gets or sets the size to be used for the web visu client
		/// </summary>
		Size ClientSize { set; get; }
	}

	[ReleasedInterface]
	public interface IWebVisualizationViewSettings2 : IWebVisualizationViewSettings
	{
		bool ForceWebVisuClient { set; get; }
	}

	[ReleasedInterface]
	public interface IWebVisualizationViewSettings3 : IWebVisualizationViewSettings2
	{
		eDefaultInputSetting ClientOperationType { set; get; }
	}
	[ReleasedInterface]
	public interface IWebVisualizationViewSettings4 : IWebVisualizationViewSettings3
	{
		bool ScaleTypeIsotropic
		{
			get;
			set;
		}
	}
	[ReleasedInterface]
	public interface IWebVisualizationViewSettings5 : IWebVisualizationViewSettings4
	{
		bool MainStartHtm
		{
			get;
			set;
		}
	}
}
