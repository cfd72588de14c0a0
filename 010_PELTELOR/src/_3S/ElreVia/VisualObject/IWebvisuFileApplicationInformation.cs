/*
 * Declares access to one application's web visualization files, either by file name or through
 * main HTM arguments.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IWebvisuFileApplicationInformation {
		IWebvisuFile GetWebvisuFile(string fileName);
		IWebvisuFile GetWebvisuMainHtmFile(IWebvisuMainHtmArguments args);
	}
}
