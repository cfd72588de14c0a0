/*
 * Windows Forms tab page for the tool settings. It builds its WPF view and ToolTabItemViewModel
 * only when the robot editor raises EditorIsInitialized. It exposes the Z offset, and forwards the
 * view model's ToolOffsetChanged event as its own once Reload has wired it. When the handle is
 * destroyed, it unsubscribes and prepares the view model for disposal.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Zallevia.Robotics.Robot.RobotObject;

namespace Zallevia.Robotics.Robot.ConfigurationTabs
{
    namespace ToolTab
    {
        public class ToolConfigTabPage : TabPage
        {
            private readonly RobotEditor _robotEditor;

            public event EventHandler ToolOffsetChanged;

            private ToolTabItemViewModel ToolTabItemViewModel { get; set; }

            public ToolConfigTabPage(string name, RobotEditor editor) : base(name)
            {
                _robotEditor = editor;
                // Until this event fires, ToolTabItemViewModel stays null: GetToolOffsetZ then
                // returns 0 and Reload does nothing.
                _robotEditor.EditorIsInitialized += OnEditorIsInitialized;
            }

            private void OnEditorIsInitialized(object sender, EventArgs e)
            {
                var view = new ToolConfigView
                {
                    DataContext = ToolTabItemViewModel
                };

                ToolTabItemViewModel = new ToolTabItemViewModel(_robotEditor);

                view.DataContext = ToolTabItemViewModel;

                var elementHost = new ElementHost
                {
                    Child = view,
                    Dock = DockStyle.Fill
                };

                Controls.Add(elementHost);
            }

            public void Reload()
            {
                if (ToolTabItemViewModel == null)
                    return;

                // Re-subscribing to the offset changes
                ToolTabItemViewModel.ToolOffsetChanged -= ToolOffsetsChanged;
                // Removing the handler before adding it keeps exactly one subscription, however
                // often Reload is called.
                ToolTabItemViewModel.ToolOffsetChanged += ToolOffsetsChanged;
            }

            public void Save(bool commit) { }

            public double GetToolOffsetZ()
            {
                return ToolTabItemViewModel?.OffsetZ ?? 0;
            }

            public void ResetToolOffsetZ()
            {
                ToolTabItemViewModel.OffsetZ = 0;
            }

            private void ToolOffsetsChanged(object sender, EventArgs eventArgs)
            {
                // The view model's original sender is forwarded, not this tab page.
                ToolOffsetChanged?.Invoke(sender, eventArgs);
            }

            protected override void OnHandleDestroyed(EventArgs e)
            {
                // Unsubscribes from the editor first, then removes the forwarding handler and
                // calls PrepareDispose when a view model exists.
                _robotEditor.EditorIsInitialized -= OnEditorIsInitialized;

                if (ToolTabItemViewModel != null)
                {
                    ToolTabItemViewModel.ToolOffsetChanged -= ToolOffsetsChanged;
                    ToolTabItemViewModel?.PrepareDispose();
                }

                base.OnHandleDestroyed(e);
            }
        }
    }
}
