namespace Zallevia.Robotics.Robot.ConfigurationTabs.BaseTab
{
	using System;
	using System.Windows.Forms;
	using System.Windows.Forms.Integration;
	using Zallevia.Robotics.Robot.RobotObject;

	public class BaseConfigTabPage : TabPage
	{
		private readonly RobotEditor _robotEditor;

		private BaseTabItemViewModel BaseTabItemViewModel { get; set; }

		public BaseConfigTabPage(string name, RobotEditor editor) : base(name)
		{
			_robotEditor = editor;
			editor.EditorIsInitialized += OnEditorIsInitialized;
		}

		private void OnEditorIsInitialized(object sender, EventArgs e)
		{
			var view = new BaseConfigView();
			BaseTabItemViewModel = new BaseTabItemViewModel(_robotEditor);
			view.DataContext = BaseTabItemViewModel;
			Controls.Add(new ElementHost { Child = view, Dock = DockStyle.Fill });
		}

		public void Reload()
		{
			BaseTabItemViewModel?.Reload();
		}

		public void Save(bool commit)
		{
			// The values are written into the robot by the view model's setters.
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			_robotEditor.EditorIsInitialized -= OnEditorIsInitialized;
			BaseTabItemViewModel?.PrepareDispose();
			base.OnHandleDestroyed(e);
		}
	}
}
