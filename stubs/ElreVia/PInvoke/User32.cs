// Stands in for the ElreVia IDE's API (_3S.ElreVia.PInvoke.User32): the user32.dll entries that 011 Utilities and 006 call.
using System;
using System.Runtime.InteropServices;

namespace _3S.ElreVia.PInvoke
{
	public static class User32
	{
		[DllImport("user32.dll")]
		public static extern IntPtr GetFocus();

		[DllImport("user32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DestroyIcon(IntPtr hIcon);
	}
}
