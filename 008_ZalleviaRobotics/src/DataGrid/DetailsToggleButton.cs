/*
 * Shows the details panel of the DataGrid row that contains this toggle button when it is checked
 * and collapses it otherwise; if no containing row is found, only the button's own toggle happens.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Zallevia.Robotics.DataGrid
{
    public class DetailsToggleButton : ToggleButton
    {
        static DetailsToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DetailsToggleButton), new FrameworkPropertyMetadata(typeof(DetailsToggleButton)));
        }

        protected override void OnClick()
        {
            base.OnClick();
            var row = DataGridRow.GetRowContainingElement(this);
            if (row == null)
            {
                return;
            }
            // A null IsChecked counts as unchecked and collapses the details.
            row.DetailsVisibility = IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
