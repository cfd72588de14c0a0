using System.Collections.ObjectModel;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Toolbar
{
    public class GroupViewModel
    {
        #region public properties

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public bool IsResponsive { get; set; }

        #endregion
    }
}
