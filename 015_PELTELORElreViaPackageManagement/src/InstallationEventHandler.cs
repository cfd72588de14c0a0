using System;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	[ReleasedDelegate]
	public delegate void PathChangedEventHandler(object sender, PathChangedEventArgs e);

	[ReleasedDelegate]
	public delegate void ItemChangedEventHandler(object sender, EventArgs e);
}
