// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Online): types that the API parts name.
namespace _3S.ElreVia.Core.Online
{
	public interface IOnlineVarRef
	{
	}

	public enum VarRefState
	{
	}

	public interface IDeviceAddress
	{
	}
}
