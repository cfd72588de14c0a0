/*
 * Update data for a package: update type, update URL, version as a string, info text and
 * identifier.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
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
