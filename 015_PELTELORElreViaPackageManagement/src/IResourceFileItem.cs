/*
 * A file-based item tied to a CultureInfo, the culture that the resource file belongs to.
 */
using System.Globalization;

using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="include" file="PackageManager/API/IResourceFileItem.cs" path="doc/class[@name='IResourceFileItem']/description/*"/>
	/// </summary>
	[ReleasedInterface]
	public interface IResourceFileItem : IFileBasedItem
	{
		CultureInfo Culture { get; }
	}
}
