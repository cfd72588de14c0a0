/*
 * Hosts the WPF limits view inside a Windows Forms tab page. The view and its view model are
 * created only when the robot editor raises EditorIsInitialized. Reload rebuilds the
 * reduced-axis-speed items from the main and tool kinematics, and it does nothing until that event
 * has fired. When the handle is destroyed, the page unsubscribes from the editor and lets the view
 * model prepare for disposal.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
    public class LimitsConfigTabPage : TabPage
    {
        private readonly RobotObject.RobotEditor _robotEditor;
        /// <summary>
        /// Set while Reload runs, so that a Reload triggered during the rebuild returns at once
        /// instead of clearing the list again.
        /// </summary>
        private bool _reloading;

        private LimitsTabItemViewModel LimitsTabItemViewModel { get; set; }

        public LimitsConfigTabPage(string name, RobotObject.RobotEditor editor)
            : base(name)
        {
            _robotEditor = editor;
            // The view model needs an initialized editor, so building the view is deferred until
            // the editor reports that it is ready.
            editor.EditorIsInitialized += OnEditorIsInitialized;
        }

        private void OnEditorIsInitialized(object sender, EventArgs e)
        {
            LimitsConfigView view = new LimitsConfigView();
            this.LimitsTabItemViewModel = new LimitsTabItemViewModel(_robotEditor);
            view.DataContext = this.LimitsTabItemViewModel;

            // ElementHost lets the WPF view sit inside this Windows Forms tab, and DockStyle.Fill
            // makes the view fill the whole page.
            var host = new ElementHost
            {
                Child = view,
                Dock = DockStyle.Fill,
            };
            Controls.Add(host);
        }

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public void Reload()
        {
            // Before OnEditorIsInitialized runs, the view model is null, so any Reload in that
            // state is skipped.
            if (_reloading || LimitsTabItemViewModel == null)
            {
                return;
            }

            _reloading = true;
            // The list is cleared first so that the main and tool kinematic reloads add their
            // items to an empty collection instead of duplicating the existing ones.
            LimitsTabItemViewModel.ReducedAxisSpeedViewItems.Clear();
            LimitsTabItemViewModel.ReloadReducedAxisSpeedSettingsMainKinematic();
            LimitsTabItemViewModel.ReloadReducedAxisSpeedSettingsToolKinematic();
            LimitsTabItemViewModel.HasMainKinematic = _robotEditor?.GetMainKinematics(false) != null;
            _reloading = false;
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Global")]
        public void Save(bool commit)
        {
            //NOP
        }

        /// <summary>
        /// Detaching the handler keeps the editor from holding this page and from building a second
        /// view after the page is gone.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            _robotEditor.EditorIsInitialized -= OnEditorIsInitialized;
            LimitsTabItemViewModel?.PrepareDispose();
            base.OnHandleDestroyed(e);
        }
    }
}
