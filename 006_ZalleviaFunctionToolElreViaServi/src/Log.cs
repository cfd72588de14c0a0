/*
 * A log4net logger that adds overloads taking message factories. A factory is invoked only when
 * its level is enabled, so costly messages are never built while that level is off.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Core;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class Log : LogImpl
    {
        /// <summary>
        /// Assembly.GetCallingAssembly resolves to the assembly that constructs this Log, so the
        /// logger comes from that assembly's repository.
        /// </summary>
        public Log(string name)
            : base(LoggerManager.GetLogger(Assembly.GetCallingAssembly(), name))
        {
        }

        public Log(Type type)
            : base(LoggerManager.GetLogger(Assembly.GetCallingAssembly(), type))
        {
        }

        /// <summary>
        /// Debug is the only level that lacks an overload taking an exception.
        /// </summary>
        public void Debug(Func<object> createMessage)
        {
            if (!IsDebugEnabled)
            {
                return;
            }

            Debug(createMessage());
        }

        public void Warn(Func<object> createMessage)
        {
            if (!IsWarnEnabled)
            {
                return;
            }

            Warn(createMessage());
        }

        public void Warn(Func<object> createMessage, Exception ex)
        {
            if (!IsWarnEnabled)
            {
                return;
            }

            Warn(createMessage(), ex);
        }

        public void Info(Func<object> createMessage)
        {
            if (!IsInfoEnabled)
            {
                return;
            }

            Info(createMessage());
        }

        public void Info(Func<object> createMessage, Exception ex)
        {
            if (!IsInfoEnabled)
            {
                return;
            }

            Info(createMessage(), ex);
        }

        public void Error(Func<object> createMessage)
        {
            if (!IsErrorEnabled)
            {
                return;
            }

            Error(createMessage());
        }

        public void Error(Func<object> createMessage, Exception ex)
        {
            if (!IsErrorEnabled)
            {
                return;
            }

            Error(createMessage(), ex);
        }

        public void Fatal(Func<object> createMessage)
        {
            if (!IsFatalEnabled)
            {
                return;
            }

            Fatal(createMessage());
        }

        public void Fatal(Func<object> createMessage, Exception ex)
        {
            if (!IsFatalEnabled)
            {
                return;
            }

            Fatal(createMessage(), ex);
        }

        public string GetStackTrace()
        {
            // Drops the first three lines so the text starts nearer the caller than the
            // stack-capture frames. Splitting on \n leaves any \r at the line ends, so joining
            // with \n restores the original line breaks.
            var lines = Environment.StackTrace.Split('\n').Skip(3).ToArray();
            return string.Join("\n", lines);
        }

        public static string GetLogString(object obj)
        {
            // Gives "<null>" both for a null object and for an object whose ToString returns null.
            return obj?.ToString() ?? "<null>";
        }
    }
}
