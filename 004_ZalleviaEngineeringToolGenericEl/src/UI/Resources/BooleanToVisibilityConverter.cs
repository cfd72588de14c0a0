using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.UI.Resources
{
    /// <summary>
    ///     A converter for WPF-bindings that permits the conversion from a value of the base type bool and the type
    ///     System.Windows.Visibility.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        ///     Static constructor: Sets the instance variables upon initialization of the class.
        /// </summary>
        static BooleanToVisibilityConverter()
        {
            Instance = new BooleanToVisibilityConverter();

            ReverseInstance = new BooleanToVisibilityConverter {InvertVisibility = true};
        }

        #region property Instance

        /// <summary>
        ///     Static instance of BooleanToVisibilityConverter.
        ///     To be used on WPF bindings requiring this class as the converter.
        /// </summary>
        public static BooleanToVisibilityConverter Instance { get; }

        #endregion

        #region property ReverseInstance

        /// <summary>
        ///     Static instance of BooleanToVisibilityConverter with InvertVisibility set.
        ///     To be used on WPF bindings requiring this class as the converter to bind a boolean to an inverted visibility.
        /// </summary>
        public static BooleanToVisibilityConverter ReverseInstance { get; }

        #endregion

        #region property InvertVisibility

        /// <summary>
        ///     Gets or sets a bool indicating whether the two semantical states shall be inverted for the conversion.
        /// </summary>
        public bool InvertVisibility { get; set; }

        #endregion

        /// <summary>
        ///     Converts a bool value to a Visibility value.
        /// </summary>
        /// <param name="value">The bool value to be converted.</param>
        /// <param name="targetType">The target type of the conversion - a Visibility.</param>
        /// <param name="parameter">not used.</param>
        /// <param name="culture">The culture used to read the bool value.</param>
        /// <returns>Returns the respective Visibility state for the bool input.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
            {
                throw new InvalidOperationException("The target must be of type Visibility.");
            }

            var staysVisible = System.Convert.ToBoolean(value, culture);
            if (InvertVisibility)
            {
                staysVisible = !staysVisible;
            }

            return staysVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        ///     Converts a Visibility value to a bool value.
        ///     Only used by UI in two-way bindings.
        /// </summary>
        /// <param name="value">The Visibility value to be converted.</param>
        /// <param name="targetType">The target type of the conversion - a bool.</param>
        /// <param name="parameter">not used.</param>
        /// <param name="culture">not used.</param>
        /// <returns>Returns true, if Visibility is Visible; Otherwise false.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be of type bool.");
            }

            var visibility = value as Visibility? ?? Visibility.Hidden;
            return InvertVisibility ? visibility != Visibility.Visible : visibility == Visibility.Visible;
        }
    }
}
