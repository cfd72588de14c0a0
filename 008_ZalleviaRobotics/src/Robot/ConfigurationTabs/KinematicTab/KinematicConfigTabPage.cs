/*
 * Hosts the WPF kinematic view inside a WinForms tab page. The view is built only once the robot
 * editor raises EditorIsInitialized, and it sits in an ElementHost that fills the tab. The view
 * model created at that point is the state that Reload, Save and teardown all share. Reload does
 * nothing until it exists, and Save expects it to exist already. The view model's
 * MainKinematicsChanged event is re-raised as this page's MainKinematicChanged. When the handle is
 * destroyed, the page unsubscribes from the editor and the view model and then calls
 * PrepareDispose.
 */
namespace Zallevia.Robotics.Robot.ConfigurationTabs.KinematicTab
{
	using System;
	using System.Windows.Forms;
	using System.Windows.Forms.Integration;
	using Zallevia.Robotics.Robot.RobotObject;

	public class KinematicConfigTabPage : TabPage
	{
		private readonly RobotEditor _robotEditor;

		/// <summary>
		/// Set only while Reload runs, so a nested Reload call returns at once.
		/// </summary>
		private bool _reloading;

		#region Properties

		private KinematicTabItemViewModel KinematicTabItemViewModel { get; set; }

		#endregion

		#region Event Handler

		public event EventHandler MainKinematicChanged;

		#endregion

		public KinematicConfigTabPage(string name, RobotEditor editor) : base(name)
		{
			this._robotEditor = editor;
			editor.EditorIsInitialized += OnEditorIsInitialized;
		}

		private void OnEditorIsInitialized(object sender, EventArgs e)
		{
            var view = new KinematicConfigView();
			this.KinematicTabItemViewModel = new KinematicTabItemViewModel(this._robotEditor);
			view.DataContext = this.KinematicTabItemViewModel;
			ElementHost host = new ElementHost { Child = view, Dock = DockStyle.Fill };
			this.Controls.Add(host);
		}

		public void Reload()
		{
			if (this._reloading || this.KinematicTabItemViewModel == null) return;

			this._reloading = true;

			this.KinematicTabItemViewModel.Reload();

			// Removing before adding means repeated Reload calls leave exactly one subscription,
			// so listeners are not notified twice.
			this.KinematicTabItemViewModel.MainKinematicsChanged -= MainKinematicsChanged;
			this.KinematicTabItemViewModel.MainKinematicsChanged += MainKinematicsChanged;

			this._reloading = false;
		}

		public void Save(bool commit)
		{
			this.KinematicTabItemViewModel.MainKinematicsConfigurator?.Save(commit);
		}

		private void MainKinematicsChanged(object sender, EventArgs eventArgs)
		{
			MainKinematicChanged?.Invoke(sender, eventArgs);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			this._robotEditor.EditorIsInitialized -= OnEditorIsInitialized;

			if (this.KinematicTabItemViewModel != null)
			{
				this.KinematicTabItemViewModel.MainKinematicsChanged -= MainKinematicsChanged;
				this.KinematicTabItemViewModel.PrepareDispose();
			}

			base.OnHandleDestroyed(e);
		}
	}
}
