/*
 * Signature for handlers that receive a sender and VisualElementChangedEventArgs.
 */
using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedDelegate]
	public delegate void VisualElementChangedHandler(Object sender, VisualElementChangedEventArgs e);
}
