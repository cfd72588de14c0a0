/*
 * Declares an element's input setup: arrays of input events and complex inputs plus a standard
 * input handling flag, with a second version that can set the actions of a single event.
 */
namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IInputConfiguration.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputConfiguration
	{
		IInputEvent[] InputEvents
		{
			get;
		}

		IComplexInput[] ComplexInputs
		{ 
			get; 
		}
	
		bool StandardInputhandling
		{
			get;
		}
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputConfiguration2: IInputConfiguration
	{
		void SetInputActions(IInputEvent intputEvent, System.Collections.Generic.IEnumerable<IInputAction> inputActions);
	}
}
