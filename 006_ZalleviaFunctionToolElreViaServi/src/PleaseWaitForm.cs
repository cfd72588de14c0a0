using System.Drawing;
using System.Windows.Forms;
using Zallevia.FunctionTool.ElreViaService.Properties;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// The small form shown while the IDE's component manager starts up.
    /// </summary>
    internal class PleaseWaitForm : Form
    {
        public PleaseWaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ControlBox = false;
            ClientSize = new Size(260, 50);
            Text = Resources.ElreVia_Initializing;
            Controls.Add(new Label { Text = Resources.ElreVia_Preparing, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
