using System.Drawing;
using System.Windows.Forms;

namespace Zallevia.Robotics
{
    /// <summary>
    /// Wizard page of the FTL objects: a "Name:" label and the text box the factories hand out as their name control.
    /// </summary>
    public class FTLWizardPage : UserControl
    {
        private readonly TextBox _textBoxName = new TextBox { Location = new Point(47, 4), Size = new Size(100, 20), TabIndex = 1 };

        public FTLWizardPage()
        {
            Controls.Add(_textBoxName);
            Controls.Add(new Label { AutoSize = true, Location = new Point(3, 7), Text = "Name:", TabIndex = 0 });
            Size = new Size(150, 28);
        }

        public Control NameControl => _textBoxName;
    }
}
