/*
 * Extends IVisualizationExtensionItem with read-write repository, company, version, name and path
 * properties, so implementers must support both get and set.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IVisualizationExtensionItem2 : IVisualizationExtensionItem
	{
		string Repository { get; set; }
		string Company { get; set; }
		Version Version { get; set; }
		string Name { get; set; }
		IPath Path { get; set; }
	}
}
