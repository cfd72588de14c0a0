/*
 * Holds one object in the Data dependency property of a Freezable, so a binding can set or read
 * that value through an instance of this class.
 */
using System.Windows;

namespace Zallevia.FunctionTool.ElreViaWPF
{
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        /// <summary>
        /// Freezable calls this whenever it needs a new instance, such as when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        #region Properties

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy),
                new UIPropertyMetadata(null));

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        #endregion

    }
}
