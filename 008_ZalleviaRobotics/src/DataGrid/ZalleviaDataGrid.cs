/*
 * Provides an attached boolean property that, when set to true on a DataGrid, applies the theme's
 * grid style, adds top-level and lower-level group styles, and styles each column added afterwards
 * according to its type. The change callback first undoes any earlier setup by detaching the
 * column handler and removing both group styles, so toggling the property repeatedly never stacks
 * handlers or duplicate group styles. All styles come from StyleManager by key. Columns already
 * present when the property turns on are not touched, so set it before columns are added.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace Zallevia.Robotics.DataGrid
{
    public class ZalleviaDataGrid
    {
        public static readonly DependencyProperty UseZalleviaStyleProperty = DependencyProperty.RegisterAttached("UseZalleviaStyle",
                                                                                                               typeof(bool),
                                                                                                               typeof(ZalleviaDataGrid),
                                                                                                               new FrameworkPropertyMetadata(false, IsZalleviaStyledChanged));

        private static void IsZalleviaStyledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Any other element type is ignored, so setting the property on a non-DataGrid has no
            // effect.
            if (d is System.Windows.Controls.DataGrid dataGrid)
            {
                dataGrid.Columns.CollectionChanged -= ColumnsOnCollectionChanged;
                var topLevelGroupStyle   = StyleManager.GetGroupStyleByName("TopLevelGroupStyle");
                var lowerLevelGroupStyle = StyleManager.GetGroupStyleByName("LowerLevelGroupStyle");
                dataGrid.GroupStyle.Remove(topLevelGroupStyle);
                dataGrid.GroupStyle.Remove(lowerLevelGroupStyle);

                // Turning the property off ends here, after the handler and group styles have been
                // removed.
                if (!(bool)e.NewValue)
                {
                    return;
                }

                dataGrid.Columns.CollectionChanged += ColumnsOnCollectionChanged;
                dataGrid.Style                     =  StyleManager.GetStyleByName("ZalleviaDataGridStyle");

                // GroupStyle entries map to grouping levels by index, so the top-level style
                // serves the outermost level and the last entry, the lower-level style, is reused
                // for every deeper level.
                dataGrid.GroupStyle.Add(topLevelGroupStyle);
                dataGrid.GroupStyle.Add(lowerLevelGroupStyle);
            }
        }

        private static void ColumnsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (!(sender is IEnumerable<DataGridColumn>))
            {
                return;
            }

            // Removals and resets carry no new items, so only columns that are added or put in as
            // replacements get styled.
            if (notifyCollectionChangedEventArgs?.NewItems == null)
            {
                return;
            }

            foreach (object newObject in notifyCollectionChangedEventArgs.NewItems)
            {
                // Each known column type gets a display style and, except for hyperlinks, an
                // editing style as well; other column types keep their own styles.
                if (newObject is DataGridComboBoxColumn  comboBoxColumn)
                {
                    comboBoxColumn.ElementStyle        = StyleManager.GetStyleByName("ZalleviaDataGridComboBoxStyle");
                    comboBoxColumn.EditingElementStyle = StyleManager.GetStyleByName("ZalleviaDataGridComboBoxEditStyle");
                }

                if (newObject is DataGridCheckBoxColumn  checkBoxColumn)
                {
                    checkBoxColumn.ElementStyle        = StyleManager.GetStyleByName("ZalleviaDataGridCheckBoxStyle");
                    checkBoxColumn.EditingElementStyle = StyleManager.GetStyleByName("ZalleviaDataGridCheckBoxEditStyle");
                }

                if (newObject is DataGridTextColumn  textColumn)
                {
                    textColumn.ElementStyle        = StyleManager.GetStyleByName("ZalleviaDataGridTextStyle");
                    textColumn.EditingElementStyle = StyleManager.GetStyleByName("ZalleviaDataGridTextEditStyle");
                }

                if (newObject is DataGridHyperlinkColumn  linkColumn)
                {
                    linkColumn.ElementStyle = StyleManager.GetStyleByName("ZalleviaDataGridHyperlinkStyle");
                }
            }
        }

        public static void  SetUseZalleviaStyle(DependencyObject element, bool  value)
        {
            element.SetValue(UseZalleviaStyleProperty, value);
        }

        public static bool GetUseZalleviaStyle(DependencyObject element)
        {
            return (bool)element.GetValue(UseZalleviaStyleProperty);
        }
    }
}
