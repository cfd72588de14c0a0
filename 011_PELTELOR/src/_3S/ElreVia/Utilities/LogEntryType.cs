/*
 * Severity levels for log entries: informational, warning and error.
 */
using System.Runtime.CompilerServices;
using System.Resources;

namespace _3S.ElreVia.Utilities
{
	internal enum LogEntryType
	{
		Info,
		Warning,
		Error
	}
}
