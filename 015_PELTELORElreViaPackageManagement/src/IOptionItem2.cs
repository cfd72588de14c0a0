using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// This extends the <see cref="IOptionItem"/> interface by accessing key-value pairs
	/// </summary>
	[ReleasedInterface]
	public interface IOptionItem2 : IOptionItem, IPackageDesignEntity
	{
		/// <summary>
		/// Gets or sets the key of the option item.
		/// </summary>
		/// <value>The key of the option item.</value>
		new string Key { get; set; }

		/// <summary>
		/// Gets or sets the value of the option item.
		/// </summary>
		/// <value>The value of the option item.</value>
		new object Value { get; set; }
	}
}
