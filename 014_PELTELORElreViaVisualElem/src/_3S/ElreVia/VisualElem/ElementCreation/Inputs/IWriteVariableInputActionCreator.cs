namespace _3S.ElreVia.VisualElem.ElementCreation.Inputs
{
	using _3S.ElreVia.Core.Components;

	/// <summary>
	/// Defines an inputActionCreator which creates a WriteVariable input action.
	/// </summary>
	[ReleasedInterface]
	public interface IWriteVariableInputActionCreator : IInputActionCreator
	{
		#region properties
		string Variable { get; set; }

		string InputType { get; set; }

		string MinimumValue { get; set; }

		string MaximumValue { get; set; }

		string DialogTitle { get; set; }

		bool PasswordInput { get; set; }

		bool UseTextoutputVariable { get; set; }
		#endregion // properties
	}
}
