/*
 * Declares the handler delegates for IPathBasedItem.PathChanged, with PathChangedEventArgs, and
 * for ITable.ItemChanged, with plain EventArgs.
 */
using System;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	[ReleasedDelegate]
	public delegate void PathChangedEventHandler(object sender, PathChangedEventArgs e);

	[ReleasedDelegate]
	public delegate void ItemChangedEventHandler(object sender, EventArgs e);
}
