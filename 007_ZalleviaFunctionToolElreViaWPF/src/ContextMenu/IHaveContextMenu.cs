/*
 * Contract for types that build context menu items from a given context object.
 */
using System.Collections;

namespace Zallevia.FunctionTool.ElreViaWPF.ContextMenu
{
    public interface IHaveContextMenu
    {
        IEnumerable GetContextMenu(object ctx);
    }
}
