/*
 * Describes one consistency finding: its message, severity, position and action number, and a flag
 * about duplicate reporting.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionConsistencyCheckResult
	{
		string Message
		{
			get;
		}

		_3S.ElreVia.Core.Messages.Severity Severity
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
