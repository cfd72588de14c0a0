using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;

namespace Zallevia.FunctionTool.ElreVia.Logging
{
    /// <summary>
    /// Delegates the logging to the logging action from tool manager.
    /// </summary>
    internal class DelegateAppender : AppenderSkeleton
    {
        private readonly object _syncRoot;
        private readonly List<Action<LoggingEvent>> _actions = new List<Action<LoggingEvent>>();

        public DelegateAppender()
        {
            _syncRoot = new object();
            LogManager.GetRepository().ConfigurationChanged += OnConfigurationChanged;
        }

        public void Register(Action<LoggingEvent> action)
        {
            lock (_syncRoot)
            {
                if (!_actions.Contains(action))
                {
                    _actions.Add(action);
                }
            }
        }

        public void Unregister(Action<LoggingEvent> action)
        {
            lock (_syncRoot)
            {
                if (_actions.Contains(action))
                {
                    _actions.Remove(action);
                }
            }
        }

        /// <summary>
        /// This method is called by the <see cref="M:log4net.Appender.AppenderSkeleton.DoAppend(log4net.Core.LoggingEvent)"/> method.
        /// </summary>
        /// <param name="loggingEvent">The event to log.</param>
        protected override void Append(LoggingEvent loggingEvent)
        {
            if (loggingEvent == null)
            {
                throw new ArgumentNullException(nameof(loggingEvent));
            }

            lock (_syncRoot)
            {
                foreach (var action in _actions)
                {
                    action(loggingEvent);
                }
            }
        }

        private void OnConfigurationChanged(object sender, EventArgs eventArgs)
        {
            var oldAppender = LogManager.GetRepository().GetAppenders().OfType<DelegateAppender>().FirstOrDefault();
            if (oldAppender == null || oldAppender == this)
            {
                return;
            }

            lock (_syncRoot)
            {
                foreach (var action in _actions)
                {
                    oldAppender.Register(action);
                }
            }

            LogManager.GetRepository().ConfigurationChanged -= OnConfigurationChanged;
        }
    }
}
