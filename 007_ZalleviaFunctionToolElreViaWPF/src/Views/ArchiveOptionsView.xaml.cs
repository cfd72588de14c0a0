/*
 * A user control that loads its XAML and exposes a fixed Guid as its view identifier.
 */
using System;
using System.Windows.Controls;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public partial class ArchiveOptionsView : UserControl
    {
        public ArchiveOptionsView()
        {
            InitializeComponent();
        }

        public static Guid ViewGuid => new Guid("BBB66C65-B8AC-4F0E-B703-1D35099235C2");
    }
}
