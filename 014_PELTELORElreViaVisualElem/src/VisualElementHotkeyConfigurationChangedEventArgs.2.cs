using System;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	[ReleasedDelegate]
	public delegate void VisualElementHotkeyConfigurationChangedEventHandler(Object sender, VisualElementHotkeyConfigurationChangedEventArgs e);
}
