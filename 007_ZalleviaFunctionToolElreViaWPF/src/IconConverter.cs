/*
 * Extension that picks a theme icon for a view from the runtime type of its inner view. Toolbox
 * views get the hammer-wrench icon, property views get the file-text icon, and every other view
 * gets the new icon.
 */
using System;
using _3S.ElreVia.PropertyView;
using _3S.ElreVia.ToolBox;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.Theme.Icons;

namespace Zallevia.FunctionTool.ElreViaWPF
{
    static class IconConverter
    {
        public static string GetZalleviaIcon(this CdsView view)
        {
            Type innerType = view.InnerView.GetType();
            if (typeof(IToolBoxView).IsAssignableFrom(innerType))
            {
                return ControlIcons.GetIcon("hammer-wrench");
            }
            else if (typeof(IPropertyView).IsAssignableFrom(innerType))
            {
                return ControlIcons.GetIcon("file-text");
            }
            else
            {
                return ControlIcons.GetIcon("new");
            }
        }
    }
}
