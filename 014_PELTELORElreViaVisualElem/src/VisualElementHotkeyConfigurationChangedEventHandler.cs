/*
 * Declares the delegate signature for handlers of hotkey configuration change events.
 */
using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedDelegate]
	public delegate void VisualElementHotkeyConfigurationChangedEventHandler(Object sender, VisualElementHotkeyConfigurationChangedEventArgs e);
}
