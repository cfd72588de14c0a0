/*
 * Attached bool property that moves keyboard focus to the element it is set on when its value
 * becomes true.
 */
using System.Windows;

namespace Zallevia.Robotics.Robot.ConfigurationTabs
{
    /// <summary>
    /// Attached property to set the keyboard focus on an element.
    /// </summary>
    public static class FocusExtension
    {
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusExtension),
                new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            // The callback fires only on a change, so a binding has to go back to false before
            // setting true focuses the element again. Setting it to false does nothing, and the
            // cast throws for anything that is not a UIElement.
            if ((bool)e.NewValue)
            {
                element.Focus();
            }
        }
    }
}
