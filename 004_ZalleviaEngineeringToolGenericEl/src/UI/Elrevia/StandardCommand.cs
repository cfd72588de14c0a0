/*
 * Wraps a host command found by GUID so that WPF can bind to it. The read-only members pass
 * straight through to the wrapped command. Its property change events are re-raised from this
 * object under the same names. UI execution goes through ExecutionCommand, which asks the command
 * manager to run the command by GUID instead of calling Execute on the wrapper.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using log4net;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.Theme.Infrastructure;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.UI.Elrevia
{
    public class StandardCommand : ICdsCommand, INotifyPropertyChanged
    {
        private IElreVia _elrevia;
        private ICdsCommand _command;
        private Guid _commandGuid;

        public event PropertyChangedEventHandler PropertyChanged;

        public ICommand ExecutionCommand { get; set; }

        public StandardCommand(IElreVia elrevia, Guid commandGuid)
        {
            _elrevia     = elrevia;
            _commandGuid = commandGuid;
            // The command returned here must implement INotifyPropertyChanged, or the cast that
            // follows throws and the wrapper cannot be built.
            _command     = _elrevia.CommandManager.GetCommand(commandGuid);

            ((INotifyPropertyChanged)_command).PropertyChanged += Command_PropertyChanged;

            // Task.Run moves the host call off the calling thread, so a bound button returns at
            // once; the command parameter is not used.
            ExecutionCommand = new RelayCommand(obj => System.Threading.Tasks.Task.Run(() =>
                                                    _elrevia.CommandManager.ExecuteStandardCommand(_commandGuid, false))
                                                    .ContinueWith(task => LogManager.GetLogger(typeof(StandardCommand)).Error(task.Exception),
                                                        System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted));
        }

        private void Command_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender becomes this wrapper, but the property name is kept, so listeners
            // checking for Enabled see the name the host used.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e.PropertyName));
        }

        public string Name { get => _command.Name; }
        public string ToolTipText { get => _command.ToolTipText; }
        public string Description { get => _command.Description; }
        public string[] BatchCommands { get => _command.BatchCommands; }
        /// <summary>
        /// Read live from the wrapped command, so the value is current whenever a forwarded notice
        /// prompts a re-read.
        /// </summary>
        public bool Enabled { get => _command.Enabled; }
        public bool Visible { get => _command.Visible; }
        public Guid Category { get => _command.Category; }

        public ResultVoid Execute(string[] args)
        {
            return _command.Execute(args);
        }

        public T GetLargeIcon<T>()
        {
            return _command.GetLargeIcon<T>();
        }

        public T GetSmallIcon<T>()
        {
            return _command.GetSmallIcon<T>();
        }

        public bool IsVisible(bool contextMenu)
        {
            return _command.IsVisible(contextMenu);
        }
    }
}
