using System.Windows.Forms;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// 	Specifies the TrendChartStorage configuration dialog, which is only for the use of configuring
	/// 	Trend elements of a target visu
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITrendStorageConfigurator
	{
		/// <summary>
		///  Opens the TrendChartStorage config dialog as modal window
		/// </summary>
		/// <param name="owner">Owner window of the dialog</param>
		void OpenTrendStorageDialog(IWin32Window owner);
	}
}
