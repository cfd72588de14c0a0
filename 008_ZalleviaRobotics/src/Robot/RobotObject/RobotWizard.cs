/*
 * Provides a two-tab Windows Forms wizard: one tab for the robot name, one for choosing
 * kinematics. Clicking the select button adds a temporary robot object under the project's first
 * application object and opens a robot editor on it flagged as a dummy. It then reads the chosen
 * main kinematics back and removes the object again, but keeps the editor for later calls. The
 * wrist combo box is enabled only for a position kinematic, and its entries are trimmed to the
 * possible hand axis count. ReducedAxisSpeedSettings is rebuilt from the main axes on each
 * selection, while a wrist change replaces only the wrist entries.
 */
using Zallevia.Robotics.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.AxisGroupEditor;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using Zallevia.Robotics.Robot.ConfigurationTabs;
using Zallevia.Robotics.Robot.RobotObjectHandle;
using _3S.ElreVia.ApplicationObject;

namespace Zallevia.Robotics.Robot.RobotObject
{
    public class RobotWizard : UserControl
    {
        /// <summary>
        /// Dummy name of the created RObotObject
        /// </summary>
        public static string DummyRobotObjectName = Guid.NewGuid().ToString();

        private delegate void CleanTempObjects(int projectHandle, Guid robotObject);

        /// <summary>
        /// Null until the first kinematic selection; it outlives the removed temporary object and
        /// is still read by the wrist handler and the speed settings.
        /// </summary>
        private IEditorView _robotEditor;

        /// <summary>
        /// The other sub-settings (main and tool) are used to determine the matching field limits for axes instances. Note that the tool settings can be <c>null</c>.
        /// </summary>
        public IKinematicsConfig MainKinematic;

        /// <summary>
        /// The other sub-settings (main and tool) are used to determine the matching field limits for axes instances. Note that the tool settings can be <c>null</c>.
        /// </summary>
        public IKinematicsConfig ToolKinematic;

        private IContainer components;
        private TabPage KinematicTabPage;
        private Label HandAxisCountLabel;
        private Label ToolKinematicErrorLabel;
        private Label SelectedKinematicNameLabel;
        private Button SelectKinematicButton;
        private ComboBox ToolKinematicComboBox;
        private Label KinematicHelpAxisLabel;
        private Label SelectedKinematicLabel;
        private TabPage RobotTabPage;
        private TextBox RobotNameTextBox;
        private Label RobotNameLabel;
        private TabControl RobotWizardTabControl;


        /// <summary>
        /// Binding the data source may raise SelectedValueChanged, but the handler returns early
        /// because _robotEditor is still null here.
        /// </summary>
        public RobotWizard()
        {
            InitializeComponent();

            RefillToolKinematicViewItems();

            ToolKinematicComboBox.DataSource = new BindingSource(_filteredToolKinematics, null);
            // The drop-down shows each item's Count value, while the wrist handler later uses the
            // item's Name.
            ToolKinematicComboBox.DisplayMember = nameof(ToolKinematicViewItem.Count);
            ToolKinematicComboBox.Enabled = false;
        }

        public Control NameControl => RobotNameTextBox;

        /// <summary>
        /// One list instance is cleared, refilled and filtered in place, and a new BindingSource
        /// over it is bound whenever the filter changes.
        /// </summary>
        private readonly List<ToolKinematicViewItem> _filteredToolKinematics = new List<ToolKinematicViewItem>();

        /// <summary>
        /// Always restores the full list, one item per map entry, so earlier filtering never
        /// carries over.
        /// </summary>
        private void RefillToolKinematicViewItems()
        {
            _filteredToolKinematics.Clear();

            foreach (var item in Common.ROBOT_OBJECT_MAP_MAX_HAND_AXIS_COUNT_TO_TOOL_KINEMATICS_NAME)
            {
                _filteredToolKinematics.Add(new ToolKinematicViewItem(item.Key, item.Value));
            }
        }


        /// <summary>
        /// Each click creates a new temporary object and a new editor, replacing the previous
        /// _robotEditor.
        /// </summary>
        private void SelectKinematicButton_Click(object sender, EventArgs eventArgs)
        {
            // Removes the object only if a GUID was obtained and the object still exists; if
            // AddObjectUnchecked threw, objectGuid is still Guid.Empty and only the name is
            // renewed.
            CleanTempObjects cleanTempObjects = delegate (int _projectHandle, Guid _robotObjectGuid)
            {
                if (_robotObjectGuid != Guid.Empty && APEnvironment.ObjectMgr.ExistsObject(_projectHandle, _robotObjectGuid))
                {
                    APEnvironment.ObjectMgr.RemoveObject(_projectHandle, _robotObjectGuid);
                    //file stream not closed exception happens sometimes due to timing requiremet - this is why we need to change the guid in order to let anougth time for releasing the file handle
                }
                DummyRobotObjectName = Guid.NewGuid().ToString();
            };
            IRobotObject robotObject =
                APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(new Guid(
                    "{41DCE9A6-742B-4C07-BAA3-91EA2E9F94F7}")).Create() as IRobotObject;
            // Falls back to handle 0 when there is no engine, project collection or primary
            // project.
            int projectHandle = APEnvironment.Engine?.Projects?.PrimaryProject?.Handle ?? 0;
            Guid objectGuid = Guid.Empty;
            IPSNodeCollection3 c = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
            // The temporary robot object is placed under the first node whose object type can be
            // assigned to IApplicationObject.
            IPSNode firstApplicationObjectNode = c?.GetAllNodes()?.FirstOrDefault(node =>
                typeof(IApplicationObject).IsAssignableFrom(node.ObjectType));
            // Without such a node nothing is created; the user gets a warning and the wizard state
            // stays unchanged.
            if(firstApplicationObjectNode == null)
            {
                APEnvironment.Engine?.MessageService?.Warning(Resources.Resources.Error_CouldNotCreate_Message+" IRobotObject "+ Resources.Resources.Error_Missing_Text + " IApplicationObject");
                return;
            }
            try
            {
                objectGuid = APEnvironment.ObjectMgr.AddObjectUnchecked(projectHandle, firstApplicationObjectNode.ObjectGuid, Guid.NewGuid(), robotObject, DummyRobotObjectName, -1);
            }
            catch (NullReferenceException)
            {
                // A null reference becomes an ArgumentNullException and a duplicate name a general
                // Exception, both thrown to the caller; an invalid operation is shown as a warning
                // and a move constraint returns silently.
                cleanTempObjects(projectHandle, objectGuid);
                throw new ArgumentNullException(Resources.Resources.Error_NullReference_VersionProblem_Message);
            }
            catch (ObjectNameNotUniqueException)
            {
                cleanTempObjects(projectHandle, objectGuid);
                throw new Exception(Resources.Resources.Error_FailedToCreateRobotObject_Message);
            }
            catch (InvalidOperationException ex)
            {
                cleanTempObjects(projectHandle, objectGuid);
                APEnvironment.Engine?.MessageService?.Warning(ex.Message + "\n" + Resources.Resources.Error_FailedToCreateRobotObjectLogoutFirst_Message);
                return;
            }
            catch (MoveObjectConstraintException)
            {
                //it is already exists in the project
                cleanTempObjects(projectHandle, objectGuid);
                return;
            }

            RobotObjectHandleEditorFactory robotEditorFactory = new RobotObjectHandleEditorFactory();
            _robotEditor = robotEditorFactory.Create();

            /*
             * In this non-standard case we flag the editor so it knows that it didn't navigate to the robot object but to some temporary object.
             * This is required by the Robot's domain model because it may not always cast IApplicationObject but reference one instead (which is best-practise).
             */
            if (_robotEditor is RobotEditor robotEditor)
                robotEditor.IsDummy = true;

            // The editor must point at the temporary object before the selector is created and the
            // main kinematics are read through it.
            _robotEditor.Editor.SetObject(projectHandle, objectGuid);

            KinematicsHelper.TryCreateKinematicsSelector(_robotEditor as ICustomEditorObject, false);

            MainKinematic = (_robotEditor as ICustomEditorObject).GetMainKinematics(false);

            // A null main kinematic leaves the label showing the empty resource text.
            SelectedKinematicNameLabel.Text = MainKinematic != null ? MainKinematic.FBName : Resources.Resources.Empty;
            // The object is removed once its kinematics are read; later calls use only the editor.
            cleanTempObjects(projectHandle, objectGuid);

            // SetReducedAxisSpeedSettings runs after the index reset, and without an argument it
            // clears the list and adds only the main axes.
            ToolKinematicComboBox.SelectedIndex = 0;
            SetReducedAxisSpeedSettings();

            // Evaluated last so the wrist filter reflects the newly chosen main kinematic.
            EvaluateToolKinematicsSelection();
        }

        private void EvaluateToolKinematicsSelection()
        {
            bool bIntersects = MainKinematic != null && KinematicsHelper.IsPositionKinematic(_robotEditor as ICustomEditorObject, MainKinematic);
            // Disabling the combo box raises EnabledChanged, which resets the selection to the
            // first entry.
            ToolKinematicComboBox.Enabled = bIntersects;

            /*
             * Set error label visibility as re-selecting another kinematic without intersection in tool needs reflection in the UI.
             */
            ToolKinematicErrorLabel.Visible = !bIntersects;

            if (!bIntersects)
                return;

            /*
             * Update the filtered tool kinematic list.
             * This is necessary since the kinematic selection may have changed the number of hand axis.
             */
            RefillToolKinematicViewItems();
            uint maxHandAxis = ConfigurationTabs.KinematicTab.KinematicTabItemViewModel.EvaluatePossibleHandAxisCount(MainKinematic, _filteredToolKinematics);
            // For example, if the map held counts 1, 2 and 3 and maxHandAxis were 2, only the
            // items with 1 and 2 would remain.
            _filteredToolKinematics.RemoveAll(item => item.Count > maxHandAxis);

            // The list was changed in place, so a new BindingSource is bound to refresh the
            // drop-down.
            ToolKinematicComboBox.DataSource = new BindingSource(_filteredToolKinematics, null);
        }

        private void EulerWristComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Ignores changes raised before any kinematic has been selected, such as those raised
            // while binding in the constructor.
            if (_robotEditor == null)
                return;

            // Each change applies the selected name with a fresh ToolSettings instance.
            ToolKinematic = KinematicsHelper.SetToolKinematic(_robotEditor as ICustomEditorObject,
                ((ToolKinematicViewItem)ToolKinematicComboBox.SelectedItem).Name, new ConfigurationTabs.ToolTab.ToolSettings());

            // Passing true keeps the main-axis entries and replaces only the wrist ones.
            SetReducedAxisSpeedSettings(true);
        }

        private void EulerWristComboBox_EnabledChanged(object sender, EventArgs e)
        {
            // Ensures a disabled combo box always shows the first entry.
            if (!ToolKinematicComboBox.Enabled)
                ToolKinematicComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Holds main-axis entries followed by wrist entries; for a main FB with 3 axes and a wrist
        /// with 2, it holds 3 plain entries and 2 with IsEulerWrist set.
        /// </summary>
        public List<IReducedAxisSpeedSettings> ReducedAxisSpeedSettings = new List<IReducedAxisSpeedSettings>();

        /// <summary>
        /// Criteria for module activation
        /// General: MainKinematic != null
        /// Axis: main FB.
        /// Euler Wrist: tool FB.
        /// </summary>
        /// <param name="toolKinematicChanged">Changes affect the euler wrist axes.</param>
        private void SetReducedAxisSpeedSettings(bool toolKinematicChanged = false)
        {
            // A main selection clears everything, including wrist entries; a wrist change leaves
            // the main entries untouched.
            if (!toolKinematicChanged)
            {
                ReducedAxisSpeedSettings.Clear();

                if (MainKinematic == null)
                    return;

                IKinematicFB mainFB = KinematicsHelper.GetMainKinematicFB(_robotEditor as ICustomEditorObject);
                if (mainFB == null)
                    return;

                foreach (string axisName in mainFB.AxisNames)
                {
                    ReducedAxisSpeedSettings.Add(new Robot.ConfigurationTabs.LimitsTab.ReducedAxisSpeedSettings { AxisName = axisName });
                }
            }
            else
            {
                // Removing first means switching wrists never duplicates entries, and a null wrist
                // leaves only main axes.
                ReducedAxisSpeedSettings.RemoveAll(item => item.IsEulerWrist);

                if (ToolKinematic == null)
                    return;

                IKinematicFB toolFB = KinematicsHelper.GetToolKinematicFB(_robotEditor as ICustomEditorObject);
                if (toolFB == null)
                    return;

                foreach (string axisName in toolFB.AxisNames)
                {
                    ReducedAxisSpeedSettings.Add(new Robot.ConfigurationTabs.LimitsTab.ReducedAxisSpeedSettings { AxisName = axisName, IsEulerWrist = true });
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the component container only on explicit disposal, then lets the base
            // control release the child controls.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from resources, adds the robot tab before the kinematic tab, and wires
        /// the button and combo box events that drive the selection flow.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RobotWizard));
            KinematicTabPage = new TabPage();
            HandAxisCountLabel = new Label();
            ToolKinematicErrorLabel = new Label();
            SelectedKinematicNameLabel = new Label();
            SelectKinematicButton = new Button();
            ToolKinematicComboBox = new ComboBox();
            KinematicHelpAxisLabel = new Label();
            SelectedKinematicLabel = new Label();
            RobotTabPage = new TabPage();
            RobotNameTextBox = new TextBox();
            RobotNameLabel = new Label();
            RobotWizardTabControl = new TabControl();
            KinematicTabPage.SuspendLayout();
            RobotTabPage.SuspendLayout();
            RobotWizardTabControl.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(KinematicTabPage, "KinematicTabPage");
            KinematicTabPage.Controls.Add(HandAxisCountLabel);
            KinematicTabPage.Controls.Add(ToolKinematicErrorLabel);
            KinematicTabPage.Controls.Add(SelectedKinematicNameLabel);
            KinematicTabPage.Controls.Add(SelectKinematicButton);
            KinematicTabPage.Controls.Add(ToolKinematicComboBox);
            KinematicTabPage.Controls.Add(KinematicHelpAxisLabel);
            KinematicTabPage.Controls.Add(SelectedKinematicLabel);
            KinematicTabPage.Name = "KinematicTabPage";
            KinematicTabPage.UseVisualStyleBackColor = true;

            resources.ApplyResources(HandAxisCountLabel, "HandAxisCountLabel");
            HandAxisCountLabel.Name = "HandAxisCountLabel";

            resources.ApplyResources(ToolKinematicErrorLabel, "ToolKinematicErrorLabel");
            ToolKinematicErrorLabel.Name = "ToolKinematicErrorLabel";

            resources.ApplyResources(SelectedKinematicNameLabel, "SelectedKinematicNameLabel");
            SelectedKinematicNameLabel.Name = "SelectedKinematicNameLabel";

            resources.ApplyResources(SelectKinematicButton, "SelectKinematicButton");
            SelectKinematicButton.Name = "SelectKinematicButton";
            SelectKinematicButton.UseVisualStyleBackColor = true;
            SelectKinematicButton.Click += SelectKinematicButton_Click;

            resources.ApplyResources(ToolKinematicComboBox, "ToolKinematicComboBox");
            ToolKinematicComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ToolKinematicComboBox.FormattingEnabled = true;
            ToolKinematicComboBox.Name = "ToolKinematicComboBox";
            ToolKinematicComboBox.SelectedValueChanged += EulerWristComboBox_SelectedValueChanged;
            ToolKinematicComboBox.EnabledChanged += EulerWristComboBox_EnabledChanged;

            resources.ApplyResources(KinematicHelpAxisLabel, "KinematicHelpAxisLabel");
            KinematicHelpAxisLabel.Name = "KinematicHelpAxisLabel";

            resources.ApplyResources(SelectedKinematicLabel, "SelectedKinematicLabel");
            SelectedKinematicLabel.Name = "SelectedKinematicLabel";

            resources.ApplyResources(RobotTabPage, "RobotTabPage");
            RobotTabPage.Controls.Add(RobotNameTextBox);
            RobotTabPage.Controls.Add(RobotNameLabel);
            RobotTabPage.Name = "RobotTabPage";
            RobotTabPage.UseVisualStyleBackColor = true;

            resources.ApplyResources(RobotNameTextBox, "RobotNameTextBox");
            RobotNameTextBox.Name = "RobotNameTextBox";

            resources.ApplyResources(RobotNameLabel, "RobotNameLabel");
            RobotNameLabel.Name = "RobotNameLabel";

            resources.ApplyResources(RobotWizardTabControl, "RobotWizardTabControl");
            RobotWizardTabControl.Controls.Add(RobotTabPage);
            RobotWizardTabControl.Controls.Add(KinematicTabPage);
            RobotWizardTabControl.Name = "RobotWizardTabControl";
            RobotWizardTabControl.SelectedIndex = 0;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(RobotWizardTabControl);
            DoubleBuffered = true;
            Name = "RobotWizard";

            KinematicTabPage.ResumeLayout(false);
            KinematicTabPage.PerformLayout();
            RobotTabPage.ResumeLayout(false);
            RobotTabPage.PerformLayout();
            RobotWizardTabControl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
