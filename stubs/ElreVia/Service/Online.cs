// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Online, .GwClient, _3S.ElreVia.DeviceCommunicationEditor): online
// manager, gateways and online devices that 006 calls.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Online
{
	public class OnlineEventArgs : EventArgs
	{
		public OnlineEventArgs(Guid guidObject)
		{
			GuidObject = guidObject;
		}

		public Guid GuidObject { get; }
	}

	public class OnlineCancelEventArgs : EventArgs
	{
		public OnlineCancelEventArgs(Guid objectGuid)
		{
			ObjectGuid = objectGuid;
		}

		public Guid ObjectGuid { get; }

		public Exception Exception { get; private set; }

		public void Cancel(Exception exception)
		{
			Exception = exception;
		}
	}

	public enum ApplicationState
	{
		stop,
		BPWrite,
		Run,
		Stop,
		InitRetain,
		Reset,
	}

	public enum ContentAlignment
	{
		Align40,
	}

	public interface IOnlineApplication
	{
		Guid ApplicationGuid { get; }

		bool IsLoggedIn { get; }

		ApplicationState ApplicationState { get; }
	}

	public enum GatewayFlags
	{
		None,
	}

	public delegate void TargetFoundCallback(GwClient.ITargetDescription targetDescription, IAsyncResult asyncResult);

	public interface IGatewayDriver
	{
		Guid DriverGuid { get; }

		object CreateParams();
	}

	public interface IGateway
	{
		Guid GatewayGuid { get; }

		string Name { get; }

		Guid DriverGuid { get; }

		GatewayFlags Flags { get; }
	}

	public interface IGateway2 : IGateway
	{
		bool IsConnected { get; }

		void Connect();

		void Disconnect();

		IAsyncResult BeginResolveBlockDriverAddress(GwClient.BlockDriverType type, byte flags, byte timeout, byte[] address, TargetFoundCallback targetFound, AsyncCallback callback, object state);

		void EndResolveBlockDriverAddress(IAsyncResult asyncResult);
	}

	public interface IOnlineManager3
	{
		event EventHandler<OnlineEventArgs> AfterDeviceLogin;

		event EventHandler<OnlineEventArgs> AfterApplicationLogin;

		event EventHandler<OnlineEventArgs> AfterApplicationLogout;

		event EventHandler<OnlineEventArgs> ApplicationStateChanged;

		event EventHandler<OnlineEventArgs> OperatingStateChanged;

		IOnlineApplication GetApplication(Guid applicationGuid);

		IOnlineApplication[] GetLoggedInApplications(bool includeSimulation);

		IOnlineDevice GetOnlineDevice(Guid deviceGuid);

		IGateway[] GetGateways();

		IGatewayDriver[] GetGatewayDrivers();

		void AddGateway(string name, Guid driverGuid, object parameters);

		IOnlineDevice CreateOnlineDevice(string gatewayName, IDeviceAddress deviceAddress);
	}

	public interface IOnlineDevice
	{
		bool IsConnected { get; }

		void Connect();

		void Disconnect();

		IServiceWriter CreateService(long serviceGroup, int service);

		IServiceReader ExecuteService(IServiceWriter writer);
	}

	public partial interface IOnlineDevice3 : IOnlineDevice
	{
		void SharedConnect(object owner);

		void SharedDisconnect(object owner);
	}

	public interface IOnlineApplicationObject
	{
	}

	public enum ByteOrder
	{
		LittleEndian,
	}

	public interface IDataTagWriter
	{
		void Write(ushort value);

		void Write(uint value);

		void AlignWithFillByte(byte fillByte);
	}

	public interface IComplexTagWriter
	{
		IDataTagWriter AddDataTag(int tagId, ContentAlignment alignment);
	}

	public interface IServiceWriter
	{
		IComplexTagWriter AddComplexTag(ushort tagId);
	}

	public interface IServiceReader : IEnumerable<IServiceTagReader>
	{
		ByteOrder ByteOrder { get; }
	}

	public interface IServiceTagReader : IEnumerable<IServiceTagReader>
	{
		bool IsDataTag { get; }

		ushort TagId { get; }

		ushort ReadUShort();

		int ReadInt();

		byte[] ReadBytes();
	}
}

namespace _3S.ElreVia.Core.Online.GwClient
{
	public enum BlockDriverType
	{
		BlkDriverTcp,
		BlkDriverSerial,
	}

	public interface ITargetDescription
	{
	}

	public interface ITargetDescription3 : ITargetDescription
	{
		IDeviceAddress Address { get; }
	}
}

namespace _3S.ElreVia.DeviceCommunicationEditor
{
	public interface IDeviceAddressHandler
	{
	}
}
