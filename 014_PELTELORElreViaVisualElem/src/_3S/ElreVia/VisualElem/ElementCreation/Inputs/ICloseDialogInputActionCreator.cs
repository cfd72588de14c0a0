namespace _3S.ElreVia.VisualElem.ElementCreation.Inputs
{
	using _3S.ElreVia.Core.Components;

	/// <summary>
	/// Defines an inputActionCreator which creates a CloseDialog input action.
	/// </summary>
	[ReleasedInterface]
	public interface ICloseDialogInputActionCreator : IInputActionCreator
	{
		#region properties
		string Dialog { get; set; }

		string Result { get; set; }
		#endregion // properties
	}
}
