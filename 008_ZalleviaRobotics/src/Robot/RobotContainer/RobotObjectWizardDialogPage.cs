/*
 * Forces the name box read-only after layout and exposes it as the control the factory hands out
 * for the object name.
 */
using System.Windows.Forms;

namespace Zallevia.Robotics.Robot.RobotContainer
{
    public partial class RobotObjectWizardDialogPage : UserControl
    {
        public RobotObjectWizardDialogPage()
        {
            InitializeComponent();

            IsReadOnly = true;
        }
        public bool IsReadOnly
        {
            get => textBoxName.ReadOnly;
            set => textBoxName.ReadOnly = value;
        }

        public Control NameEditControl => textBoxName;
    }
}
