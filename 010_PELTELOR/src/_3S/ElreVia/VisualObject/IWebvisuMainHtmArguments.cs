/*
 * Declares the arguments for a main HTM file: file name, scale-to-display flag, width and height.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IWebvisuMainHtmArguments {
		string FileName {
			get;
		}
		bool ScaleToDisplay {
			get;
		}
		int Width {
			get;
		}
		int Height {
			get;
		}
	}
}
