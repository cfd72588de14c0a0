/*
 * Menu separator view model. Its only addition to the base is a Dump that writes a dashed comment
 * line, indented four spaces per level.
 */
using System;
using System.Windows;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    public class SeparatorMenuItemViewModel : MenuItemViewModelBase
    {
        public override void Dump(Action<string> dumpAction, int level = 0)
        {
            dumpAction($"{string.Empty.PadRight(4*level)}// -----------------------------------------------------------------------------------");
        }
    }
}
