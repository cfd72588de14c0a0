namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IInputEvent.
	/// </summary>

	[PELTELOR.ElreVia.Core.Components.ReleasedInterface()]
	public interface IInputEvent
	{
		IInputAction[] Actions
		{
			get;
		}

		string MethodName
		{
			get;
		}

		string EventName
		{
			get;
		}
	}
}
