using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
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
