/*
 * Holds no state or behavior; an instance carries only its type.
 */
namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Toolbar
{
    public class SeparatorViewModel
    {
        #region constructor

        public SeparatorViewModel()
        {
        }

        #endregion
    }
}
