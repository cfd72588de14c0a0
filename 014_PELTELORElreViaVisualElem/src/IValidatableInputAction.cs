using System.Windows.Forms;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Input action which can validate its configuration
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IValidatableInputAction : IInputAction, IGenericObject
	{
		/// <summary>
		/// Validates the configuration of the input action
		/// </summary>
		/// <param name="control">Control holding the configuration</param>
		/// <param name="stMessage">Message describing the failure</param>
		/// <param name="failedControl">Control that failed the validation</param>
		/// <returns>True if the configuration is valid</returns>
		bool Validate(Control control, ref string stMessage, ref Control failedControl);
	}
}
