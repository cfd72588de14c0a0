using System.Globalization;

using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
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
