using System.Collections.Generic;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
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
