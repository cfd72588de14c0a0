/*
 * Forces pending render-priority dispatcher work to run by synchronously invoking an empty
 * delegate at Render priority.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public static class ExtensionMethods
    {
        private static readonly Action _emptyAction = delegate { };

        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(_emptyAction, DispatcherPriority.Render);
        }
    }
}
