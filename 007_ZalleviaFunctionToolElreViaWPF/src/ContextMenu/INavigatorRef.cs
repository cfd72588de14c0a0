/*
 * Contract for objects that hold a settable reference to the navigator view model.
 */
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;

namespace Zallevia.FunctionTool.ElreViaWPF.ContextMenu
{
    public interface INavigatorRef
    {
        NavigatorViewModel Navigator { get; set; }
    }
}
