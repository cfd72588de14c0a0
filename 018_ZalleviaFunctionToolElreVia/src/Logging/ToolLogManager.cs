using System;
using Zallevia.Common.Contract.Log;
using log4net;

namespace Zallevia.FunctionTool.ElreVia.Logging
{
    public class ToolLogManager : ILogManager
    {
        #region Implementation of ILogManager

        public ILogAdapter GetLogger(string name)
        {
            return new LogAdapter(LogManager.GetLogger(name));
        }

        #endregion

        private class LogAdapter : LogAdapterBase
        {
            private readonly ILog _log;

            public LogAdapter(ILog log)
            {
                _log = log;
            }

            #region Overrides of LogAdapterBase

            public override void Debug(string message)
            {
                _log.Debug(message);
            }

            public override void Debug(string message, Exception exception)
            {
                _log.Debug(message, exception);
            }

            public override void Info(string message)
            {
                _log.Info(message);
            }

            public override void Info(string message, Exception exception)
            {
                _log.Info(message, exception);
            }

            public override void Warn(string message)
            {
                _log.Warn(message);
            }

            public override void Warn(string message, Exception exception)
            {
                _log.Warn(message, exception);
            }

            public override void Error(string message)
            {
                _log.Error(message);
            }

            public override void Error(string message, Exception exception)
            {
                _log.Error(message, exception);
            }

            public override void Fatal(string message)
            {
                _log.Fatal(message);
            }

            public override void Fatal(string message, Exception exception)
            {
                _log.Fatal(message, exception);
            }

            public override bool IsDebugEnabled => _log.IsDebugEnabled;
            public override bool IsInfoEnabled => _log.IsInfoEnabled;
            public override bool IsWarnEnabled => _log.IsWarnEnabled;
            public override bool IsErrorEnabled => _log.IsErrorEnabled;
            public override bool IsFatalEnabled => _log.IsFatalEnabled;

            #endregion
        }
    }
}
