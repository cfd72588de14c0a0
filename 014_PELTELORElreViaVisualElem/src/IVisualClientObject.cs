using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Access to the <see cref="IClientObjectConfiguration"/>
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IVisualClientObject
	{
		/// <summary>
		/// Gets the configuration
		/// </summary>
		/// <value>The configuration.</value>
		IClientObjectConfiguration ClientObjectConfiguration
		{ get;}
	}

	/// <summary>
	/// Access to the <see cref="IClientObjectConfiguration"/>
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IVisualClientObject2 : IVisualClientObject
	{
		/// <summary>
		/// Gets the configuration
		/// </summary>
		/// <value>The configuration.</value>
		new IClientObjectConfiguration ClientObjectConfiguration
		{ get; set; }
	}
}
