/*
 * Chooses the cell template for a comparison row by the runtime type of its item: project, project
 * variables or program.
 */
using System.Windows;
using System.Windows.Controls;
using Zallevia.Robotics.FTLSync.Model;

namespace Zallevia.Robotics.FTLSync.UI
{
    public class CompareItemCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ProjectItemCellTemplate { get; set; }

        public DataTemplate ProjectVariablesItemCellTemplate { get; set; }

        public DataTemplate ProgramItemCellTemplate { get; set; }

        /// <summary>
        /// The type tests run in this order and the first match wins; a template property left
        /// unset in XAML makes the selector return null for that item type.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is FTLProjectCompareItem)
            {
                return ProjectItemCellTemplate;
            }

            if (item is FTLProjectVariablesCompareItem)
            {
                return ProjectVariablesItemCellTemplate;
            }

            if (item is FTLProgramCompareItem)
            {
                return ProgramItemCellTemplate;
            }

            // fallback if the item is null or of another type
            return base.SelectTemplate(item, container);
        }
    }
}
