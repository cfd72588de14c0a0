using System;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	[ReleasedDelegate]
	public delegate void VisualElementChangedHandler(Object sender, VisualElementChangedEventArgs e);
}
