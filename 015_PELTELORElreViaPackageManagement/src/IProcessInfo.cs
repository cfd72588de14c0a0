/*
 * Settings for starting an external process: file name, arguments, window flag and environment
 * variables, plus the list of exit descriptions.
 */
using System.Collections.Generic;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IProcessInfo
	{
		string FileName { get; }
		string Arguments { get; }
		bool CreateNoWindow { get; }
		IDictionary<string, string> EnvironmentVariables { get; }
		IProcessExit[] Exits { get; }
	} 
}
