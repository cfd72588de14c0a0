namespace Zallevia.Robotics.Robot.ConfigurationTabs.BaseTab
{
	using System;
	using Zallevia.Robotics.Robot.RobotObject;

	/// <summary>
	/// View model of the base tab: the robot's base (MCS offset).
	/// </summary>
	public class BaseTabItemViewModel : TabItemViewModel
	{
		private IBaseSettings BaseSettings => Editor.GetRobotObjectToRead()?.BaseSettings;

		public double TranslateX { get => BaseSettings?.TranslateX ?? 0; set => SetBase(b => b.TranslateX = value, nameof(TranslateX)); }
		public double TranslateY { get => BaseSettings?.TranslateY ?? 0; set => SetBase(b => b.TranslateY = value, nameof(TranslateY)); }
		public double TranslateZ { get => BaseSettings?.TranslateZ ?? 0; set => SetBase(b => b.TranslateZ = value, nameof(TranslateZ)); }
		public double RotateZ { get => BaseSettings?.RotateZ ?? 0; set => SetBase(b => b.RotateZ = value, nameof(RotateZ)); }
		public double RotateY { get => BaseSettings?.RotateY ?? 0; set => SetBase(b => b.RotateY = value, nameof(RotateY)); }
		public double RotateZStroke { get => BaseSettings?.RotateZStroke ?? 0; set => SetBase(b => b.RotateZStroke = value, nameof(RotateZStroke)); }

		public BaseTabItemViewModel(RobotEditor editor) : base(editor)
		{
			Title = Resources.Resources.BaseTabLabel;
		}

		/// <summary>
		/// Tells the view that every value may have changed.
		/// </summary>
		public void Reload()
		{
			OnPropertyChanged(string.Empty);
		}

		private void SetBase(Action<IBaseSettings> setValue, string propertyName)
		{
			var baseSettings = Editor.GetRobotObjectToModifyByEditor()?.BaseSettings;
			if (baseSettings == null) return;

			setValue(baseSettings);
			OnPropertyChanged(propertyName);
		}
	}
}
