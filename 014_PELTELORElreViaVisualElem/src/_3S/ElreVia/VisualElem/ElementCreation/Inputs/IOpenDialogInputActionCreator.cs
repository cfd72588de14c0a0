/*
 * Declares the settable options of a creator for an open-dialog input action: the dialog, string
 * parameters, integer results, modal and centered flags, and X and Y positions held as strings.
 */
namespace _3S.ElreVia.VisualElem.ElementCreation.Inputs
{
	using _3S.ElreVia.Core.Components;
	using System.Collections.Generic;

	/// <summary>
	/// Defines an inputActionCreator which creates an OpenDialog input action.
	/// </summary>
	[ReleasedInterface]
	public interface IOpenDialogInputActionCreator : IInputActionCreator
	{
		#region properties
		string Dialog { get; set; }

		/// <summary>
		/// The parameters are string pairs, and the interface sets no rule against duplicate keys.
		/// </summary>
		IEnumerable<KeyValuePair<string,string>> Parameters { get; set; }

		IEnumerable<int> Results { get; set; }

		bool OpenModal { get; set; }
		bool OpenCentered { get; set; }

		string PositionX { get; set; }
		string PositionY { get; set; }

		#endregion // properties
	}
}
