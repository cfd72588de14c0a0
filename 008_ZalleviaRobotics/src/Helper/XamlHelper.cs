/*
 * Walks up the WPF visual tree from an element and returns the nearest ancestor of the requested
 * type, or null if there is none.
 */
using System.Windows;
using System.Windows.Media;

namespace Zallevia.Robotics.Helper
{
    internal static class XamlHelper
    {
        public static T FindParentOfType<T>(DependencyObject child)
            where T : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            // GetParent returns null once the root is reached, which ends the recursion.
            if (parentObject == default)
            {
                return null;
            }

            T parent = parentObject as T;

            return parent ?? FindParentOfType<T>(parentObject);
        }
    }
}
