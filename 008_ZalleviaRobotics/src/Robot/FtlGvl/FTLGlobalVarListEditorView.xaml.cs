/*
 * WPF view that shows a switchable declaration editor's Windows Forms control inside a
 * WindowsFormsHost. The owner sets SwitchableDeclEditor, and the property-changed callback does
 * the hosting, so nothing is shown until that property gets a non-null value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using _3S.ElreVia.TabularDeclarationEditor;
using Zallevia.ThemeLoader;

namespace Zallevia.Robotics.Robot.FtlGvl
{
    /// <summary>
    /// Interaction logic for FTLGlobalVarListEditorView.xaml
    /// </summary>
    public partial class FTLGlobalVarListEditorView
    {
        /// <summary>
        /// Gets or sets the switchable decl editor.
        /// </summary>
        /// <value>The switchable decl editor.</value>
        public ISwitchableDeclarationEditor SwitchableDeclEditor
        {
            get => (ISwitchableDeclarationEditor)GetValue(SwitchableDeclEditorProperty);
            set => SetValue(SwitchableDeclEditorProperty, value);
        }

        /// <summary>
        /// Registered with a null default and a change callback; the callback runs only when the
        /// value actually changes.
        /// </summary>
        public static readonly DependencyProperty SwitchableDeclEditorProperty =
            DependencyProperty.Register("SwitchableDeclEditor", typeof(ISwitchableDeclarationEditor),
                typeof(FTLGlobalVarListEditorView), new PropertyMetadata(null, OnSwitchableDeclEditorChanged));

        /// <summary>
        /// Initializes a new instance of the <see cref="FTLGlobalVarListEditorView"/> class.
        /// </summary>
        public FTLGlobalVarListEditorView()
        {
            // InitializeComponent is not called directly; it is handed to
            // ThemeLoaderService.LoadZalleviaThemeDlls together with the view.
            ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
        }

        /// <summary>
        /// Called when [switchable decl editor changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The e.</param>
        private static void OnSwitchableDeclEditorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null value leaves the WindowsFormsHost child as it was, so clearing the property
            // does not remove a control that is already hosted.
            if (!(d is FTLGlobalVarListEditorView view) || e.NewValue == null)
            {
                return;
            }

            var newSwitchableDeclEditor = (ISwitchableDeclarationEditor)e.NewValue;
            // The editor is forced into text mode and its control is made to fill the host before
            // becoming the host's single child, replacing any earlier one.
            newSwitchableDeclEditor.Mode = SwitchableDeclarationEditorMode.Text;
            newSwitchableDeclEditor.Control.Dock = DockStyle.Fill;
            view.ftlGvlWinFormsHost.Child = newSwitchableDeclEditor.Control;
        }
    }
}
