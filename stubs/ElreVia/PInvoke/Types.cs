// Stands in for the ElreVia IDE's API (_3S.ElreVia.PInvoke): the Win32 enums and structs that 011 Utilities uses, with their Win32 values.
using System;
using System.IO;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

namespace _3S.ElreVia.PInvoke
{
	public enum Kernel32Error
	{
		FileNotFound = 2,
		PathNotFound = 3,
		AccessDenied = 5,
		NoMoreFiles = 18,
		InvalidParameter = 87,
		InvalidName = 123,
		AlreadyExists = 183,
		FilenameExcedRange = 206,
	}

	[Flags]
	public enum FileAccessFlags : uint
	{
		GenericRead = 0x80000000,
		GenericWrite = 0x40000000,
	}

	[Flags]
	public enum FileFlagsAndAttributes : uint
	{
		None = 0,
		TemporaryFile = 0x100,
		DeleteOnClose = 0x04000000,
		Overlapped = 0x40000000,
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct WIN32_FIND_DATA
	{
		public FileAttributes dwFileAttributes;
		public FILETIME ftCreationTime;
		public FILETIME ftLastAccessTime;
		public FILETIME ftLastWriteTime;
		public uint nFileSizeHigh;
		public uint nFileSizeLow;
		public uint dwReserved0;
		public uint dwReserved1;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string cFileName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string cAlternateFileName;
	}
}
