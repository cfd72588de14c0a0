// Stands in for the ElreVia IDE's API (_3S.ElreVia.AxisGroupObject, _3S.ElreVia.AxisGroupEditor): the axis group that a
// robot is, its kinematics configuration, and the kinematics controls that Zallevia.Robotics (008) calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AxisGroupObject
{
	public interface IParameterValue
	{
		string Name { get; }

		uint Id { get; }

		string Value { get; set; }
	}

	public interface IKinematicsConfig
	{
		string FBName { get; }

		IList<IParameterValue> ParameterValues { get; }

		IList<string> AxisMapping { get; }

		IParameterValue CreateParameterValue(string stName, uint id, string stValue);
	}

	public interface IAxisGroupTasks
	{
		string PlanningTaskName { get; }
	}

	public interface IAxisGroupObject : IObject
	{
		uint Id { get; set; }

		IKinematicsConfig ToolKinematics { get; set; }

		IKinematicsConfig CreateKinematicsConfig(string stFBName);
	}

	public interface IAxisGroupObject2 : IAxisGroupObject
	{
		string FBInstanceName { get; }

		IAxisGroupTasks Tasks { get; set; }

		IAxisGroupTasks CreateTasksObject(string stPlanningTaskName);
	}

	public interface IAxisObjectLMCreation2
	{
		void EnableAxisGroupImplicitCodeCreation();

		void CreateImplicitCalls(IAxisGroupObject axisGroup);
	}

	public interface IAxisGroupHelper
	{
		Guid DetermineBusTask(IAxisGroupObject axisGroup);
	}
}

namespace _3S.ElreVia.AxisGroupEditor
{
	using _3S.ElreVia.AxisGroupObject;
	using _3S.ElreVia.Core.Language;

	public interface ICustomEditorObject
	{
		IAxisGroupObject GetAxisGroupObject(bool bToModify);

		IKinematicsConfig GetMainKinematics(bool bToModify);

		IKinematicsConfig GetToolKinematics(bool bToModify);
	}

	public interface IKinematicFBInput
	{
		string InitialValue { get; }

		IVariable Variable { get; }
	}

	public interface IKinematicFB
	{
		IEnumerable<IKinematicFBInput> Inputs { get; }

		IList<string> AxisNames { get; }

		bool IsToolKinematics { get; }

		bool IsPositionKinematics { get; }

		string GetQualifiedName(int projectHandle, Guid applicationGuid);
	}

	public interface IControlCreation
	{
		IEnumerable<IKinematicFB> LookupKinematics(ICustomEditorObject editor);

		void CreateKinematicsSelector(ICustomEditorObject editor, bool bToolKinematics);

		IKinematicsConfigurator CreateKinematicsConfigurator(ICustomEditorObject editor);
	}

	public interface IKinematicsConfigurator
	{
		Control Control { get; }

		void Save(bool bCommit);
	}

	public interface I3SControl
	{
	}
}
