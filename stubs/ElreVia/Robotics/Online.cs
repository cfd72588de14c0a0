// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Online, _3S.ElreVia.OnlineUI): the online device with its
// file transfer and directory services, and the online UI services that Zallevia.Robotics (008) calls.
using System;
using System.IO;

namespace _3S.ElreVia.Core.Online
{
	public struct OnlineState
	{
		public Guid OnlineApplication;

		public string InstancePath;
	}

	public class OnlineManagerException : Exception
	{
		public OnlineManagerException(string message) : base(message)
		{
		}
	}

	public interface IOnlineManager12
	{
		IOnlineDevice GetOnlineDevice(Guid deviceObjectGuid);
	}

	public partial interface IOnlineDevice3
	{
		event EventHandler<OnlineCancelEventArgs> BeforeDeviceLogin;

		event EventHandler<OnlineEventArgs> AfterDeviceLogin;

		event EventHandler<OnlineEventArgs> AfterDeviceLogout;

		IFileDownload CreateFileDownload(Stream hostFile, string targetFileName);

		IFileUpload CreateFileUpload(Stream hostFile, string targetFileName);

		IDirectoryFunctionService CreateDirFunctionService();
	}

	public enum DownloadProgress
	{
		Uploading,
		Erasing,
		Downloading,
		Resetting,
	}

	public enum UploadProgress
	{
		Uploading,
		Erasing,
		Downloading,
		Resetting,
	}

	public interface IFileDownload
	{
	}

	public interface IFileDownload2 : IFileDownload
	{
		IAsyncResult BeginDownload(bool bShowProgress, AsyncCallback callback, object state);

		void GetProgress(IAsyncResult asyncResult, out DownloadProgress progress, out long bytesSent, out long bytesTotal);

		void CancelDownload(IAsyncResult asyncResult);

		void EndDownload(IAsyncResult asyncResult);
	}

	public interface IFileUpload
	{
	}

	public interface IFileUpload2 : IFileUpload
	{
		IAsyncResult BeginUpload(bool bShowProgress, AsyncCallback callback, object state);

		void GetProgress(IAsyncResult asyncResult, out UploadProgress progress, out long bytesReceived, out long bytesTotal);

		void CancelUpload(IAsyncResult asyncResult);

		void EndUpload(IAsyncResult asyncResult);
	}

	public interface IDirInfo
	{
		string Name { get; }

		uint Flag { get; }
	}

	public interface IDirInfo3 : IDirInfo
	{
		DateTime Creation { get; }

		DateTime LastAccess { get; }

		DateTime LastModification { get; }

		long Size { get; }
	}

	public interface IDirectoryFunctionService
	{
		IAsyncResult BeginGetDirectoryInfos(AsyncCallback callback, object state, string path, bool bRecursive);

		IDirInfo[] EndGetDirectoryInfo(IAsyncResult asyncResult);

		IAsyncResult BeginDeleteDir(AsyncCallback callback, object state, string path);

		void EndDeleteDir(IAsyncResult asyncResult);

		IAsyncResult BeginDeleteFile(AsyncCallback callback, object state, string path);

		void EndDeleteFile(IAsyncResult asyncResult);

		void CreateDirectory(string path);
	}
}

namespace _3S.ElreVia.OnlineUI
{
	using _3S.ElreVia.Core.Online;

	public interface IOnlineUIServices
	{
		bool SelectOnlineState(int projectHandle, Guid objectGuid, out OnlineState onlineState);
	}

	public interface IOnlineUIServices5 : IOnlineUIServices
	{
		void BeginAllowOnlineModification();

		void EndAllowOnlineModification();
	}

	public interface IHasOnlineMode
	{
		bool SelectOnlineState(IOnlineUIServices uiServices, out OnlineState onlineState);

		OnlineState OnlineState { get; set; }
	}
}
