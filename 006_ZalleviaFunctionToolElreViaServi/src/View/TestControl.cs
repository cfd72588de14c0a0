using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// An empty view to try out the hosting of IDE views in the suite.
    /// </summary>
    public class TestControl : UserControl, IView
    {
        public Icon SmallIcon { get; set; }

        public Icon LargeIcon { get; set; }

        Control IView.Control => this;

        Control[] IView.Panes => new Control[] { this };

        public string Caption => nameof(TestControl);

        public string Description => nameof(TestControl);

        public bool CanExecuteStandardCommand(Guid commandGuid) => false;

        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }
    }
}
