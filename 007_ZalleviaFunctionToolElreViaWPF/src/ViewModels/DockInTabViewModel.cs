/*
 * A placeholder tab that stands in for undocked views, titled from a resource and showing an
 * EmptyToolViewModel built on the list of floating windows.
 */
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.FunctionTool.ElreViaWPF.Views;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
    public class DockInTabViewModel : CdsTabViewModel
    {
        public DockInTabViewModel(List<FloatingCdsTabWindow> floatingCdsTabWindows)
        {
            Title = Properties.Resources.Elrevia_WPF_TextBlockPageUndocked;
            OnPropertyChanged("Title");
            Content = new EmptyToolViewModel(floatingCdsTabWindows);
            OnPropertyChanged("Content");
        }

        /// <summary>
        /// Empty, and base.Dispose is not called, since the base would cast Content to a
        /// WindowsFormsHost.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }
    }
}
