using System;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IUpdateInfo
	{
		UpdateType UpdateType { get; }
		string UpdateURL { get; }
		string Version { get; }
		string Info { get; }
		string Identifier { get; }
	}
}
