using System;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using Xunit;
using Zallevia.FunctionTool.ElreVia.Logging;

namespace SuiteTool.Tests
{
    public class LoggingTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "SuiteTool.Tests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void OpensOneFilePerSessionAndKeepsOnlyMaxBackupsOlderFiles()
        {
            Directory.CreateDirectory(_folder);
            foreach (var session in new[] { "2024-01-01", "2024-01-02", "2024-01-03" })
            {
                File.WriteAllText(Path.Combine(_folder, $"ElreVia.{session}.log"), session);
            }

            var appender = new RollingSessionFileAppender
            {
                File = Path.Combine(_folder, "ElreVia"),
                MaxBackups = 1,
                Layout = new PatternLayout("%message%newline"),
            };
            appender.ActivateOptions();
            appender.DoAppend(new LoggingEvent(new LoggingEventData { Message = "session line", Level = Level.Info, TimeStampUtc = DateTime.UtcNow }));
            appender.Close();

            var files = Directory.GetFiles(_folder);
            Assert.Equal(2, files.Length);
            var sessionFile = files.Single(f => File.ReadAllText(f).Contains("session line"));
            Assert.Matches(@"ElreVia\.\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d-\d{3}\.log$", sessionFile);
        }

        [Fact]
        public void PruningLeavesFilesThatAreNoSessionLogs()
        {
            Directory.CreateDirectory(_folder);
            var other = Path.Combine(_folder, "ElreVia.config");
            File.WriteAllText(other, "settings");

            var appender = new RollingSessionFileAppender { File = Path.Combine(_folder, "ElreVia"), MaxBackups = 0, Layout = new PatternLayout("%message%newline") };
            appender.ActivateOptions();
            appender.Close();

            Assert.True(File.Exists(other));
        }

        [Fact]
        public void TheBackgroundAppenderWritesWhatIsQueuedWhenItIsClosed()
        {
            var inner = new SlowMemoryAppender();
            var appender = new AsyncForwardingAppender();
            appender.AddAppender(inner);
            for (var i = 0; i < 20; i++)
            {
                appender.DoAppend(new LoggingEvent(new LoggingEventData { Message = "line " + i, Level = Level.Info, TimeStampUtc = DateTime.UtcNow }));
            }

            appender.Close();
            SpinWait.SpinUntil(() => appender.Appenders.Count == 0, 10000);

            Assert.Equal(20, inner.GetEvents().Length);
        }

        private class SlowMemoryAppender : MemoryAppender
        {
            protected override void Append(LoggingEvent loggingEvent)
            {
                Thread.Sleep(50);
                base.Append(loggingEvent);
            }
        }

        [Fact]
        public void TheToolsConfigurationHandsEveryLineToTheRegisteredCallback()
        {
            var configuration = Path.Combine(Path.GetDirectoryName(typeof(DelegateAppender).Assembly.Location), "ElreVia.log4net");
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(DelegateAppender).Assembly), new FileInfo(configuration));
            var delegateAppender = LogManager.GetRepository(typeof(DelegateAppender).Assembly).GetAppenders().OfType<DelegateAppender>().Single();
            LoggingEvent received = null;
            delegateAppender.Register(e => received = e);

            LogManager.GetLogger(typeof(DelegateAppender).Assembly, "Plugin").Warn("to the suite");

            Assert.Equal("to the suite", received?.RenderedMessage);
            Assert.Equal(Level.Warn, received.Level);
        }
    }
}
