namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IInputEvent.
	/// </summary>

	[_3S.ElreVia.Core.Components.ReleasedInterface()]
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
