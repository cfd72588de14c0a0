using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.PackageManagement
{
	/// <summary>
	/// <para type="include" file="PackageManager/API/IPathBasedItem.cs" path="doc/class[@name='IPathBasedItem']/description/*"/>
	/// </summary>
	[ReleasedInterface]
	public interface IPathBasedItem : IPackageDesignEntity
	{
		event PathChangedEventHandler PathChanged;
	
		IPath Path { get; set; }
	}

}
