namespace Zallevia.Robotics.Robot.ConfigurationTabs.KinematicTab
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using _3S.ElreVia.AxisGroupEditor;
	using _3S.ElreVia.AxisGroupObject;
	using Zallevia.Robotics.Helper;
	using Zallevia.Robotics.Robot.RobotObject;

	/// <summary>
	/// View model of the kinematic tab: the main kinematic, its configurator and the tool kinematics (wrists) it allows.
	/// </summary>
	public class KinematicTabItemViewModel : TabItemViewModel
	{
		/// <summary>
		/// A robot has at most six axes: the main kinematic's axes plus the hand (wrist) axes.
		/// </summary>
		private const int MAX_ROBOT_AXES = 6;

		private string _mainKinematicName;
		private IKinematicsConfigurator _mainKinematicsConfigurator;

		public event EventHandler MainKinematicsChanged;

		public ActionCommand SelectMainKinematicCommand { get; }

		public List<ToolKinematicViewItem> ToolKinematicViewItems { get; } = Common.ROBOT_OBJECT_MAP_MAX_HAND_AXIS_COUNT_TO_TOOL_KINEMATICS_NAME
			.Select(item => new ToolKinematicViewItem(item.Key, item.Value)).ToList();

		public string MainKinematicName => _mainKinematicName;

		public IKinematicsConfigurator MainKinematicsConfigurator
		{
			get => _mainKinematicsConfigurator;
			private set
			{
				_mainKinematicsConfigurator = value;
				OnPropertyChanged(nameof(MainKinematicsConfigurator));
			}
		}

		public KinematicTabItemViewModel(RobotEditor editor) : base(editor)
		{
			Title = Resources.Resources.Kinematic;
			SelectMainKinematicCommand = new ActionCommand(OnSelectMainKinematicCommand, () => IsModificationEnabled);
			MainKinematicsConfigurator = KinematicsHelper.CONTROL_CREATION?.CreateKinematicsConfigurator(editor);
			Reload();
		}

		/// <summary>
		/// Reads the main kinematic again; a changed main kinematic is announced with MainKinematicsChanged.
		/// </summary>
		public void Reload()
		{
			IKinematicsConfig mainKinematic = Editor.GetMainKinematics(false);
			uint possibleHandAxisCount = EvaluatePossibleHandAxisCount(mainKinematic, ToolKinematicViewItems);
			foreach (var item in ToolKinematicViewItems)
			{
				item.IsAvailable = item.Count <= possibleHandAxisCount;
			}

			if (mainKinematic?.FBName == _mainKinematicName)
				return;

			bool changed = _mainKinematicName != null;
			_mainKinematicName = mainKinematic?.FBName;
			OnPropertyChanged(nameof(MainKinematicName));
			if (changed)
				MainKinematicsChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The largest hand axis count of <paramref name="toolKinematics"/> that still fits beside the main kinematic's axes; 0 without a main kinematic.
		/// </summary>
		public static uint EvaluatePossibleHandAxisCount(IKinematicsConfig mainKinematic, List<ToolKinematicViewItem> toolKinematics)
		{
			if (mainKinematic == null || toolKinematics == null || toolKinematics.Count == 0)
				return 0;

			int freeAxes = MAX_ROBOT_AXES - mainKinematic.AxisMapping.Count;
			return toolKinematics.Where(item => item.Count <= freeAxes).Select(item => item.Count).DefaultIfEmpty(0u).Max();
		}

		private void OnSelectMainKinematicCommand()
		{
			KinematicsHelper.TryCreateKinematicsSelector(Editor, false);
			Reload();
		}
	}
}
