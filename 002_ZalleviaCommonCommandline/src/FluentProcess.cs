/*
 * Builds and runs one external process through chained calls that write directly into the
 * process's own start settings. It can attach output, error and exit handlers, push an input
 * stream into the child, and wait for the exit code. Configuration calls must come before Start,
 * and later calls override earlier ones on shared settings such as UseShellExecute. Dispose
 * releases the underlying Process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Zallevia.Common.Commandline
{
    public sealed class FluentProcess : IDisposable
    {
        /// <summary>
        /// The same object as process.StartInfo, so every setter below changes the process's
        /// configuration directly.
        /// </summary>
        private readonly ProcessStartInfo startInfo;
        private readonly Process process;
        /// <summary>
        /// The constructor is private, so instances come only from here.
        /// </summary>
        public static FluentProcess Create() => new FluentProcess();

        private FluentProcess()
        {
            process = new Process();
            startInfo = process.StartInfo;
        }

        /// <summary>
        /// Each call appends a space and the raw text with no quoting: from an empty value,
        /// WithArgument("-a") then WithArgument("b c") gives " -a b c", so "b c" reaches the
        /// program as two words.
        /// </summary>
        public FluentProcess WithArgument(string argument)
        {
            var builder = new StringBuilder(startInfo.Arguments);
            builder.Append(' ');
            builder.Append(argument);

            startInfo.Arguments = builder.ToString();
            return this;
        }

        /// <summary>
        /// 开启重定向Standard输入
        /// </summary>
        public FluentProcess RedirectStandardInput(bool redirect)
        {
            startInfo.RedirectStandardInput = redirect;
            return this;
        }

        /// <summary>
        /// 开启重定向Standard输出
        /// </summary>
        public FluentProcess RedirectStandardOutput(bool redirect)
        {
            startInfo.RedirectStandardOutput = redirect;
            return this;
        }

        /// <summary>
        /// 开启重定向Standard错误
        /// </summary>
        public FluentProcess RedirectStandardError(bool redirect)
        {
            startInfo.RedirectStandardError = redirect;
            return this;
        }

        /// <summary>
        /// 添加错误数据接收处理，自动重定向错误数据
        /// </summary>
        public FluentProcess WithErrorHandler(DataReceivedEventHandler errorHandler)
        {
            // The handler fires only after Start calls BeginErrorReadLine, which it does because
            // this line turns on the redirect.
            process.ErrorDataReceived += errorHandler;
            startInfo.RedirectStandardError = true;
            return this;
        }

        /// <summary>
        /// 添加输出数据接收处理，自动重定向输出数据
        /// </summary>
        public FluentProcess WithOutputHandler(DataReceivedEventHandler outputHandler)
        {
            process.OutputDataReceived += outputHandler;
            startInfo.RedirectStandardOutput = true;
            return this;
        }

        /// <summary>
        /// 进程结束时通知
        /// </summary>
        /// <param name="exitHandler">进程结束时通知，自动设置EnableRaisingEvents</param>
        public FluentProcess WithExitHandler(EventHandler exitHandler)
        {
            process.Exited += exitHandler;
            // Process raises Exited only when EnableRaisingEvents is true, so the handler alone
            // would never be called.
            process.EnableRaisingEvents = true;
            return this;
        }

        /// <summary>
        /// 设置要启动的应用程序的名称。
        /// </summary>
        public FluentProcess WithFileName(string fileName)
        {
            startInfo.FileName = fileName;
            return this;
        }

        /// <summary>
        /// 当启动进程时，工作目录的位置
        /// </summary>
        public FluentProcess WithWorkingDirectory(string path)
        {
            // Throws before anything is changed, so a failed call leaves the previous working
            // directory in place.
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException(nameof(path));

            startInfo.WorkingDirectory = path;
            return this;
        }

        /// <summary>
        /// 输出编码
        /// 在使用一个UTF-8重新编码Console的情况下，如果输出一个非UTF-8编码字符，那么只会获得一个“?”
        /// </summary>
        /// <param name="encoding"></param>
        public FluentProcess WithOutputEncoding(Encoding encoding)
        {
            // Process rejects this encoding at start unless standard output is also redirected,
            // for example by WithOutputHandler.
            startInfo.StandardOutputEncoding = encoding;
            return this;
        }

        /// <summary>
        /// 显示控制台界面
        /// 通常这类进程被称为“DOS窗口”，控制台进程，用户进行交互，默认就是显示的
        /// 但是，此处必须强行设置参数，否则，通过该类去调用程序的这些参数默认值都是被禁用的
        /// </summary>
        public FluentProcess ShowConsole()
        {
            // Output redirection needs UseShellExecute off, so calling this after AsAdministrator
            // cancels elevation; the last call wins.
            startInfo.CreateNoWindow = false;
            startInfo.UseShellExecute = false;
            startInfo.WindowStyle = ProcessWindowStyle.Normal;

            return this;
        }

        /// <summary>
        /// 隐藏控制台界面
        /// </summary>
        public FluentProcess HideConsole()
        {
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            return this;
        }

        /// <summary>
        /// UseShellExecute为true，则以管理员身份运行WithFileName中设置的程序
        /// </summary>
        public FluentProcess AsAdministrator()
        {
            // The runas verb takes effect only through the shell, and Process will not start a
            // shell-executed program with any stream redirected.
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            return this;
        }

        /// <summary>
        /// 启动进程
        /// </summary>
        /// <param name="stdInputStream">标准输入流字节流</param>
        /// <param name="waitForExit">是否等待进程结束</param>
        /// <returns>外部程序进程返回值，不等待进程结束时返回1</returns>
        public int Start(Stream stdInputStream = null, bool waitForExit = true)
        {
            // Passing a stream forces input redirection even if RedirectStandardInput(false) was
            // called.
            if (stdInputStream != null)
                startInfo.RedirectStandardInput = true;

            process.StartInfo = startInfo;
            process.Start();

            // Process.StartInfo配置:
            if (startInfo.RedirectStandardError)
                process.BeginErrorReadLine();

            // Asynchronous reading starts only after Start, because the redirected streams exist
            // only once the process is running.
            if (startInfo.RedirectStandardOutput) 
                process.BeginOutputReadLine();

            if (startInfo.RedirectStandardInput)
            {
                // The whole stream is copied, then the pipe is closed so the child sees end of
                // input; with redirection on but no stream, input is closed at once with nothing
                // written.
                Stream baseStream = process.StandardInput.BaseStream;
                stdInputStream?.CopyTo(baseStream);
                baseStream.Close();
            }

            // 进程等待调度
            if (waitForExit && !process.WaitForExit(int.MaxValue))
            {
                // Reached only when the timed wait reports that the process is still running.
                process.Kill();
                throw new ApplicationException("Process timeout while trying to close down.");
            }

            // WaitForExit用于确保重定向输出在处理进程的时候是清空的。
            if (waitForExit)
                WaitForExit();

            // Without waiting, the result is always 1 whatever the program returns; read ExitCode
            // after it has exited.
            return waitForExit 
                ? process?.ExitCode ?? 1
                : 1;
        }

        /// <summary>
        /// 进程等待时间
        /// </summary>
        public bool WaitForExit(int milliseconds)
        {
            return process.WaitForExit(milliseconds);
        }
        /// <summary>
        /// 调用该方法以确保重定向输出
        /// </summary>
        public bool WaitForExit()
        {
            // Unlike the timed overload, this wait also lets the asynchronous output and error
            // handlers finish; the result is always true.
            process.WaitForExit();
            return true;
        }

        /// <summary>
        /// 进程参数集
        /// </summary>
        public string CommandLine => startInfo.Arguments;
        /// <summary>
        /// 进程是否运行
        /// </summary>
        public bool IsRunning => !process.HasExited;
        /// <summary>
        /// 外部程序进程返回值
        /// </summary>
        public int ExitCode => process?.ExitCode ?? 1;

        #region IDisposable Members

        private void ReleaseUnmanagedResources()
        {
            process.Dispose();
        }

        private void Dispose(bool disposing)
        {
            ReleaseUnmanagedResources();
            if (disposing)
            {
                process?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the process has already been released here.
            GC.SuppressFinalize(this);
        }

        ~FluentProcess()
        {
            Dispose(false);
        }
        #endregion

    }
}
