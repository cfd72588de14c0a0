using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Zallevia.ToolSuite.SDK.Threading;
using log4net.Appender;
using log4net.Core;
using log4net.Util;

namespace Zallevia.FunctionTool.ElreVia.Logging
{
    public class AsyncForwardingAppender : AppenderSkeleton, IAppenderAttachable, IDisposable
    {
        private readonly BackgroundItemWorker<LoggingEvent> _backgroundWorker;
        private AppenderAttachedImpl _innerAppenderAttachable;
        private readonly object _syncRoot = new object();

        public AsyncForwardingAppender()
        {
            _backgroundWorker = new BackgroundItemWorker<LoggingEvent>("Logging Worker", ThreadPriority.Lowest, ApartmentState.STA);
            _backgroundWorker.Process += ProcessItem;
        }


        protected override void OnClose()
        {
            // Fire and forget shutdown.
            Task.Run(() =>
            {
                _backgroundWorker.Shutdown(-1);
                lock (_syncRoot) _innerAppenderAttachable?.RemoveAllAppenders();
            });
        }

        private void ProcessItem(object sender, LoggingEvent e)
        {
            lock (_syncRoot) _innerAppenderAttachable?.AppendLoopOnAppenders(e);
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            loggingEvent.Fix = FixFlags.Partial | FixFlags.UserName | FixFlags.Identity;
            _backgroundWorker.Add(loggingEvent);
        }

        #region IAppenderAttachable implementation

        public virtual void AddAppender(IAppender newAppender)
        {
            if (newAppender == null)
            {
                throw new ArgumentNullException("newAppender");
            }

            lock (_syncRoot)
            {
                if (_innerAppenderAttachable == null)
                {
                    _innerAppenderAttachable = new AppenderAttachedImpl();
                }

                _innerAppenderAttachable.AddAppender(newAppender);
            }
        }

        public virtual AppenderCollection Appenders
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_innerAppenderAttachable == null)
                    {
                        return AppenderCollection.EmptyCollection;
                    }

                    return _innerAppenderAttachable.Appenders;
                }
            }
        }

        public virtual IAppender GetAppender(string name)
        {
            lock (_syncRoot)
            {
                if (_innerAppenderAttachable == null || name == null)
                {
                    return null;
                }

                return _innerAppenderAttachable.GetAppender(name);
            }
        }

        public virtual void RemoveAllAppenders()
        {
            lock (_syncRoot)
            {
                if (_innerAppenderAttachable != null)
                {
                    _innerAppenderAttachable.RemoveAllAppenders();
                    _innerAppenderAttachable = null;
                }
            }
        }

        public virtual IAppender RemoveAppender(IAppender appender)
        {
            lock (_syncRoot)
            {
                if (appender != null && _innerAppenderAttachable != null)
                {
                    return _innerAppenderAttachable.RemoveAppender(appender);
                }
            }

            return null;
        }

        public virtual IAppender RemoveAppender(string name)
        {
            lock (_syncRoot)
            {
                if (name != null && _innerAppenderAttachable != null)
                {
                    return _innerAppenderAttachable.RemoveAppender(name);
                }
            }

            return null;
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            Close();
        }

        #endregion
    }
}
