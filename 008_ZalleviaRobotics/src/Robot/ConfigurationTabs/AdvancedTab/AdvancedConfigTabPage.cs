/*
 * Hosts a WPF axis configuration view inside a WinForms tab page and passes on its tool-kinematic
 * change notifications. Nothing is built in the constructor. The view, its
 * AdvancedTabItemViewModel and the ElementHost are created when the editor raises
 * EditorIsInitialized, so Reload does nothing before then. Reload refreshes the view model and
 * attaches the forwarding handler, which raises the page's own ToolKinematicChanged. When the
 * handle is destroyed, the page unhooks from the editor and the view model and asks the view model
 * to prepare for disposal.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Zallevia.Robotics.Robot.RobotObject;
using Zallevia.ThemeLoader;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.AdvancedTab
{
    public class AdvancedConfigTabPage : TabPage
    {
        //---Members--------------------------------------------------------------------------------
        private readonly RobotEditor _robotEditor;
        /// <summary>
        /// True only while Reload is running, so a nested Reload call made during the view model
        /// refresh returns at once instead of recursing.
        /// </summary>
        private bool _reloading;

        //---Properties-----------------------------------------------------------------------------
        private AdvancedTabItemViewModel AxisTabItemViewModel { get; set; }

        //---Events---------------------------------------------------------------------------------
        public event EventHandler ToolKinematicChanged;

        //---ctor-----------------------------------------------------------------------------------
        public AdvancedConfigTabPage(string name, RobotEditor editor) : base(name)
        {
            _robotEditor = editor;
            editor.EditorIsInitialized += OnEditorIsInitialized;
        }

        //---EventHandlers--------------------------------------------------------------------------
        private void OnEditorIsInitialized(object sender, EventArgs e)
        {
            var userControl = new AxisConfigView();
            AxisTabItemViewModel = new AdvancedTabItemViewModel(_robotEditor);
            userControl.DataContext = AxisTabItemViewModel;

            // ElementHost bridges the WPF control into WinForms, and Dock Fill makes it cover the
            // whole tab page.
            var host = new ElementHost
            {
                Child = userControl,
                Dock = DockStyle.Fill
            };

            Controls.Add(host);
        }

        /// <summary>
        /// Eventhandler for the ToolKinematicChanged-Event emitted by AdvancedTabItemViewModel.
        /// </summary>
        private void ToolKinematicsChanged(object sender, EventArgs eventArgs)
        {
            ToolKinematicChanged?.Invoke(sender, eventArgs);
        }

        //---Methods--------------------------------------------------------------------------------
        /// <summary>
        /// Update all items related to AxisConfig Object in the Data grid
        /// </summary>       
        public void Reload()
        {
            if (_reloading || AxisTabItemViewModel == null) return;
            _reloading = true;

            AxisTabItemViewModel.Reload();
            // Removing the handler before adding it keeps exactly one subscription, however often
            // Reload runs. This is the only place the handler is attached, so forwarding starts
            // with the first Reload after initialization.
            AxisTabItemViewModel.ToolKinematicChanged -= ToolKinematicsChanged;
            AxisTabItemViewModel.ToolKinematicChanged += ToolKinematicsChanged;
            _reloading = false;
        }

        /// <summary>
        /// Actual values have been set directly during data grid editing
        /// </summary>
        public void Save(bool commit)
        {
            // Objects are directly committed in setters
        }

        //------------------------------------------------------------------------------------------
        protected override void OnHandleDestroyed(EventArgs e)
        {
            _robotEditor.EditorIsInitialized -= OnEditorIsInitialized;
            // The view model is still null if the editor never signalled initialization.
            if (AxisTabItemViewModel != null)
            {
                AxisTabItemViewModel.ToolKinematicChanged -= ToolKinematicsChanged;
                AxisTabItemViewModel.PrepareDispose();
            }

            base.OnHandleDestroyed(e);
        }
    }
}
