using System;
using System.Runtime.InteropServices;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal static class WinApi
    {
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyWindow(IntPtr hWnd);
    }
}
