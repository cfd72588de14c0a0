namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Data structure holding an instance of IInputAction and an instance of IVisualElem
	/// The VisualElem could be null.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionData
	{
		IInputAction InputAction
		{
			get;
			set; 
		}

		IVisualElem VisualElem
		{
			get;
			set; 
		}

		int EventNr
		{
			get;
			set;
		}

		int ActionNr
		{
			get;
			set;
		}
	}
}
