/*
 * Forwards each ILogger member to a possibly remote logger, routing every call through the base
 * SafeInvoke. A remoting or unloaded-domain failure clears the inner logger. After that, the
 * null-conditional calls make level checks return false and log methods return a completed task. A
 * null logger passed to the constructor behaves the same way from the start. Other exceptions go
 * to OnException, which this class does not override, so they are swallowed and the same defaults
 * are returned.
 */
using Zallevia.Tool.Contract;
using System;
using System.Threading.Tasks;

namespace Zallevia.FunctionTool.ElreVia
{
    /// <summary>
    /// This ILogger-wrapper handles remote object whose remote counterparts will be disposed without warning.
    /// If an appropriate exception is caught, the inner logger is set to null.
    /// All subsequent calls to the logger will be safely ignored.
    /// </summary>
    public class RemoteLoggerWrapper : RemoteObjectWrapper, ILogger
    {
        private ILogger _logger;

        public RemoteLoggerWrapper(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Called by SafeInvoke on a remoting failure; clearing is permanent, since nothing sets
        /// the field again.
        /// </summary>
        protected override void OnRemoteObjectUnreachable()
        {
            _logger = null;
        }

        /// <inheritdoc />
        public bool IsDebugEnabled => SafeInvoke(() => _logger?.IsDebugEnabled ?? false);

        /// <inheritdoc />
        public bool IsErrorEnabled => SafeInvoke(() => _logger?.IsErrorEnabled ?? false);

        /// <inheritdoc />
        public bool IsFatalEnabled => SafeInvoke(() => _logger?.IsFatalEnabled ?? false);

        /// <inheritdoc />
        public bool IsInfoEnabled => SafeInvoke(() => _logger?.IsInfoEnabled ?? false);

        /// <inheritdoc />
        public bool IsWarnEnabled => SafeInvoke(() => _logger?.IsWarnEnabled ?? false);

        /// <inheritdoc />
        public Task DebugAsync(string message)
        {
            // SafeInvoke yields null for a cleared logger or a caught exception, so callers always
            // get a task to await. Only exceptions thrown while making the call are caught, not a
            // later failure of the returned task.
            return SafeInvoke(() => _logger?.DebugAsync(message)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task DebugAsync(string message, Exception exception)
        {
            return SafeInvoke(() => _logger?.DebugAsync(message, exception)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ErrorAsync(string message)
        {
            return SafeInvoke(() => _logger?.ErrorAsync(message)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ErrorAsync(string message, Exception exception)
        {
            return SafeInvoke(() => _logger?.ErrorAsync(message, exception)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task FatalAsync(string message)
        {
            return SafeInvoke(() => _logger?.FatalAsync(message)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task FatalAsync(string message, Exception exception)
        {
            return SafeInvoke(() => _logger?.FatalAsync(message, exception)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task InfoAsync(string message)
        {
            return SafeInvoke(() => _logger?.InfoAsync(message)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task InfoAsync(string message, Exception exception)
        {
            return SafeInvoke(() => _logger?.InfoAsync(message, exception)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task WarnAsync(string message)
        {
            return SafeInvoke(() => _logger?.WarnAsync(message)) ?? Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task WarnAsync(string message, Exception exception)
        {
            // Unlike the other overloads, a null task from the inner logger is also replaced
            // inside the lambda; the result is the same completed task.
            return SafeInvoke(() => _logger?.WarnAsync(message, exception) ?? Task.CompletedTask) ?? Task.CompletedTask;
        }
    }
}
