using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Collects the progress of the running jobs and reports each new step through the given function.
    /// </summary>
    internal class ProgressService
    {
        private readonly Func<string, Task> _report;
        private readonly List<Progress> _running = new List<Progress>();
        private readonly object _syncRoot = new object();

        public ProgressService(Func<string, Task> report)
        {
            _report = report;
        }

        public string LastMessage { get; private set; }

        public bool AllFinished
        {
            get
            {
                lock (_syncRoot)
                {
                    return _running.Count == 0;
                }
            }
        }

        public Progress AddProgress(string name, int maxValue = 100)
        {
            var progress = new Progress(this, name, maxValue);
            lock (_syncRoot)
            {
                _running.Add(progress);
            }
            Report(progress, name, null);
            return progress;
        }

        internal void Report(Progress progress, string text, int? value)
        {
            var message = string.IsNullOrEmpty(progress.Name) || progress.Name == text ? text : progress.Name + ": " + text;
            if (value.HasValue && progress.MaxValue > 0)
            {
                message += $" ({100L * value.Value / progress.MaxValue}%)";
            }

            LastMessage = message;
            _report?.Invoke(message);
        }

        internal void Finish(Progress progress)
        {
            lock (_syncRoot)
            {
                _running.Remove(progress);
            }
        }
    }

    /// <summary>
    /// One job's progress; disposing it ends the job.
    /// </summary>
    internal class Progress : IDisposable
    {
        private readonly ProgressService _service;

        internal Progress(ProgressService service, string name, int maxValue)
        {
            _service = service;
            Name = name;
            MaxValue = maxValue;
        }

        public string Name { get; set; }

        public int MaxValue { get; set; }

        public string ValueUnit { get; set; }

        public int Value { get; set; }

        public ProgressState State { get; private set; } = ProgressState.Running;

        public void ReportAction(string text, int? value = null)
        {
            if (value.HasValue)
            {
                Value = value.Value;
            }
            _service.Report(this, text, value);
        }

        public void Dispose()
        {
            if (State != ProgressState.Running)
            {
                return;
            }
            State = ProgressState.Finished;
            _service.Finish(this);
        }
    }
}
