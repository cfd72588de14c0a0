namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionConsistencyCheckResult
	{
		string Message
		{
			get;
		}

		PELTELOR.ElreVia.Core.Messages.Severity Severity
		{
			get;
		}

		long Position
		{
			get;
		}

		int ActionNr
		{
			get;
		}
        
		bool AvoidDuplicates
		{
			get;
		}
	}
}
