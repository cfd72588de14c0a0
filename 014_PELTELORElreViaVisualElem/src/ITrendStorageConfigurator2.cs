using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// 	Specifies the TrendChartStorage configuration dialog, which is only for the use of configuring
	/// 	Trend elements of a target visu
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITrendStorageConfigurator2 : ITrendStorageConfigurator
	{
		/// <summary>
		/// Initializes the owning object 
		/// </summary>
		/// <param name="obj">The owning object</param>
		void Initialize(IObject obj);
	}
}
