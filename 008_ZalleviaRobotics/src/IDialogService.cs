/*
 * Shows a text message and returns the Windows Forms dialog result.
 */
using System.Windows.Forms;

namespace Zallevia.Robotics
{
    public interface IDialogService
    {
        DialogResult Show(string messageText);
    }
}
