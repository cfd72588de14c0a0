// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Device): types that the API parts name.
namespace _3S.ElreVia.Core.Device
{
	public partial interface IDeviceIdentification
	{
	}
}
