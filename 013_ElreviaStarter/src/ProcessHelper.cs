/*
 * Lists running processes whose executable lies inside a given directory by reading each image
 * path through QueryFullProcessImageName and comparing normalized full paths case-insensitively.
 * Processes whose path cannot be read are skipped, and each Process object is disposed after it is
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ElreviaStarter;

public static class ProcessHelper
{
    [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern bool QueryFullProcessImageName(
        [In] IntPtr hProcess,
        [In] uint dwFlags,
        [Out] StringBuilder lpExeName,
        [In] [Out] ref uint lpdwSize);

    public static (string FileName, int Id)[] GetRunningProcesses(string directory)
    {
        if (string.IsNullOrWhiteSpace(directory) || !Directory.Exists(directory))
            return Array.Empty<(string, int)>();

        var files = new List<(string FileName, int Id)>();
        var processes = Process.GetProcesses();
        foreach (var p in processes)
        {
            var name = GetMainModuleFileName(p);

            if (DirectoryContains(directory, name))
                files.Add((name, p.Id));
            p.Dispose();
        }

        return files.ToArray();
    }

    private static string GetMainModuleFileName(Process process)
    {
        try
        {
            if (process.Id == 0 || process.Id == 4) //system or idle process
                return null;
            // The buffer holds 1024 characters, and bufferSize passes that capacity in; a longer
            // path makes the call fail, which yields null.
            var fileNameBuilder = new StringBuilder(1024);
            var bufferSize = (uint) fileNameBuilder.Capacity;
            return QueryFullProcessImageName(process.Handle, 0, fileNameBuilder, ref bufferSize)
                ? fileNameBuilder.ToString()
                : null;
        }
        catch
        {
            // Reading Handle can throw, for example when access to the process is denied, so any
            // failure maps to null and the process is skipped.
            return null;
        }
    }

    private static string GetFullPath(string path)
    {
        return string.IsNullOrWhiteSpace(path)
            ? string.Empty
            : Path.GetFullPath(path)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
    }

    private static bool DirectoryContains(string directoryPath, string path)
    {
        if (string.IsNullOrWhiteSpace(directoryPath) || string.IsNullOrWhiteSpace(path)) return false;
        // The appended separator stops a sibling such as C:\App2\x.exe from matching the directory
        // C:\App; trailing separators were trimmed first, so none is doubled.
        directoryPath = GetFullPath(directoryPath) + Path.DirectorySeparatorChar;
        path = GetFullPath(path);

        return path.StartsWith(directoryPath, StringComparison.InvariantCultureIgnoreCase);
    }
}
