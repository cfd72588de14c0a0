using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedInterface]
	public interface IPath
	{
		string ArchivePath { get; }
		string ExtractedLocalPath { get; }
	}
}
