/*
 * Shows messageText in a Windows Forms message box and, once the box closes, reports OK to the
 * caller.
 */
using System.Windows;
using System.Windows.Media.Effects;

namespace Zallevia.Robotics.Robot
{
    public class DialogService : IDialogService
    {
        public System.Windows.Forms.DialogResult Show(string messageText)
        {
            System.Windows.Forms.MessageBox.Show(messageText);
            return System.Windows.Forms.DialogResult.OK;
        }
    }
}
