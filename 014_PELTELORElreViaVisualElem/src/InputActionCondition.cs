using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Possible values for condition param of action element method <see cref="IVisualElemActionElement.GetEvents"/>.
	/// </summary>
	public enum InputActionCondition
	{
		/// <summary>
		/// Get events that does not require an InputAction element instance.
		/// </summary>
		[ReleasedEnumMember]
		WithoutElementInstance,
		/// <summary>
		/// Get events that does require an InputAction element instance.
		/// </summary>
		[ReleasedEnumMember]
		WithAnyElementInstance,
		/// <summary>
		/// Get events that does require a specific InputAction element instance.
		/// </summary>
		[ReleasedEnumMember]
		WithSpecifiedElement,
		/// <summary>
		/// Get events that allowed to trigger even in non-online (offline, bulid, resource cabinet) mode.
		/// </summary>
		[ReleasedEnumMember]
		WithoutVisualization
	}
}
