/*
 * Lists the profiles from the component manager's profile list and preselects the first. After the
 * caller shows the dialog and checks OK or Cancel, Profile returns the selected entry, or null
 * when the list is empty.
 */
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;

namespace Zallevia.FunctionTool.ElreViaService
{
    public partial class SelectProfileDialog : Form
    {
        public SelectProfileDialog()
        {
            InitializeComponent();
            var asyncController = ComponentManager.Singleton.ProfileList;
            foreach (string listEntry in asyncController.GetProfiles())
            {
                profileListBox.Items.Add(listEntry);
            }

            if (profileListBox.Items.Count > 0)
            {
                profileListBox.SelectedIndex = 0;
            }
        }

        public string Profile
        {
            get { return (string) profileListBox.SelectedItem; }
        }
    }
}
