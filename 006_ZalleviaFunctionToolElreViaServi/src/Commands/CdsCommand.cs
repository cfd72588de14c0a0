using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.ToolSuite.SDK;
using Application = System.Windows.Application;
using Icon = System.Drawing.Icon;
using WeakMulticastDelegate = _3S.ElreVia.Utilities.WeakMulticastDelegate;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    ///     Wraps a <see cref="ICommand" /> object and turns it into a IEC 61131 Commander Command
    ///     This is an abstract base class for all command components objects of type ICommand.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public abstract class CdsCommand : RemoteBindableBase, ICommand, ICdsCommand
    {
        public static event EventHandler<(string[] args, object parameter)>? Executing;
        private bool _enabled;

        private bool _cyclicUpdate;

        #region INotifyCanExecuteChanged

        private WeakMulticastDelegate? _canExecuteChanged;

        #endregion

        private string _name;
        private string _toolTipText;
        private Shortcut[] _shortcuts = _defaultShortcuts;
        private Icon _largeIcon;
        private Icon _smallIcon;
        private string _description;

        private bool _visible = true;
        private string[] _batchCommands;
        private Guid _category;

        private static readonly Log _logger = new(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly Shortcut[] _defaultShortcuts = Array.Empty<Shortcut>();

        protected CdsCommand()
        {
        }

        internal static void RaiseExecuting(ICommand command, string[] args, object parameter)
        {
            Executing?.Invoke(command, (args, parameter));
        }

        public Shortcut[] Shortcuts { get => _shortcuts; set => SetProperty(ref _shortcuts, value); }
        public Icon LargeIcon { get => _largeIcon; set => SetProperty(ref _largeIcon, value); }
        public Icon SmallIcon { get => _smallIcon; set => SetProperty(ref _smallIcon, value); }
        public string ToolTipText { get => _toolTipText; set => SetProperty(ref _toolTipText, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public string[] BatchCommands { get => _batchCommands; set => SetProperty(ref _batchCommands, value); }
        public Guid Category { get => _category; set => SetProperty(ref _category, value); }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        public bool CyclicUpdate {
            get => _cyclicUpdate;
            set
            {
                if (_cyclicUpdate == value)
                {
                    return;
                }

                _cyclicUpdate = value;
                var cyclicCommands = ElreVia.Singleton.CommandManager.CyclicUpdateCommands;
                if (value)
                {
                    cyclicCommands.Add(this);
                }
                else
                {
                    cyclicCommands.Remove(this);
                }
                RaisePropertyChanged(nameof(CyclicUpdate));
            }
        }

        public bool Enabled
        {
            get => _enabled;
            private set => SetProperty(ref _enabled, value, () => this._canExecuteChanged?.Invoke(this, EventArgs.Empty));
        }

        public bool Visible { get => _visible; private set => SetProperty(ref _visible, value); }

        /// <summary>
        /// Test the visibility of this command.
        /// Implemented by ELREVIA menus only that makes the ELREVIA behavior compatible to the normal tool command states.
        /// </summary>
        /// <param name="contextMenu">True if the command is executed by opening the object context menu, False otherwise.</param>
        /// <returns>True if this command is visible, False otherwise.</returns>
        public virtual bool IsVisible(bool contextMenu) => true;

        public void UpdateState(ISVNode[] selectedSVNodes)
        {
            SafeInvoke(() => Visible = IsVisible(false));
            SafeInvoke(() => Enabled = IsEnabled(selectedSVNodes));
            SafeInvoke(OnUpdateState);
        }

        /// <summary>
        /// Helper to mask out Exceptions thrown by the real ElreVia implementations.
        /// </summary>
        /// <param name="action">The call which potentially could throw an Exception.</param>
        protected void SafeInvoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (HandleInvokeException(e))
                {
                    return;
                }

                _logger.Error(() => e.Source + " threw an Exception: \"" + e.Message + '\"');
            }
        }

        protected virtual bool HandleInvokeException(Exception ex)
        {
            return false;
        }

        /// <summary>
        /// Should be overridden by this command's subclasses if they wish to receive update events.
        /// </summary>
        protected virtual void OnUpdateState()
        {
        }

        /// <summary>
        /// Test the enabled state of the command.
        /// </summary>
        /// <param name="selectedSVNodes">
        /// The selectedSVNodes tree node object the command is addressed to.
        /// Currently the only used element is the first element of the array.
        /// This is the CovertCommand behavior and still required by the ELREVIA implementation.
        /// </param>
        /// <returns>The enabled state of the command.</returns>
        public virtual bool IsEnabled(ISVNode[] selectedSVNodes) => true;

        /// <summary>
        /// Executes the command. (<see cref="ICommand.Execute"/>) and forwards to it.)
        /// </summary>
        /// <param name="args">Commandline parameters the command has to process.</param>
        /// <returns>Success on execution.</returns>
        public ResultVoid Execute(string[] args) => Execute(args, null);
        T ICdsCommand.GetLargeIcon<T>() => ElreVia.Singleton.Invoke(() => typeof(T) == typeof(Icon) ? (T)(object)this.LargeIcon : default);

        T ICdsCommand.GetSmallIcon<T>() => ElreVia.Singleton.Invoke(() => typeof(T) == typeof(Icon) ? (T)(object)this.SmallIcon : default);

        void ICommand.Execute(object parameter) => Execute(null, parameter);

        bool ICommand.CanExecute(object parameter) => this.Enabled;

        event EventHandler ICommand.CanExecuteChanged
        {
            add => this._canExecuteChanged = WeakMulticastDelegate.Combine(this._canExecuteChanged, value);
            remove => this._canExecuteChanged = WeakMulticastDelegate.Remove(this._canExecuteChanged, value);
        }

        #region abstracts and helpers

        /// <summary>
        /// Executes the command. (<see cref="ICommand.Execute"/>) and forwards to it.)
        /// </summary>
        /// <param name="args">Commandline parameters the command has to process.</param>
        /// <param name="parameter">Optional parameter used by the ELREVIA IEC 61131 Command environment.</param>
        /// <returns>Success on execution.</returns>
        protected abstract ResultVoid Execute(string[] args, object parameter);
        #endregion
    }

    public class CdsCommandExecutedEventArgs : EventArgs, ICdsCommandExecutedEventArgs
    {
        private readonly CommandExecutedEventArgs _cmdExecutedEventArgs;

        public CdsCommandExecutedEventArgs(CommandExecutedEventArgs cmdExecutedEventArgs)
        {
            _cmdExecutedEventArgs = cmdExecutedEventArgs;
        }

        #region Properties

        public Guid CommandGuid => _cmdExecutedEventArgs.CommandGuid;

        public bool Canceled => _cmdExecutedEventArgs.ExcecutionCancelled;

        public string CancelReason => _cmdExecutedEventArgs.Exception?.Message;

        #endregion
    }

    public class CdsCommandExecutingEventArgs : ICdsCommandExecutingEventArgs
    {
        private readonly CommandExecutingEventArgs _cmdExecutingEventArgs;

        public CdsCommandExecutingEventArgs(CommandExecutingEventArgs cmdExecutingEventArgs)
        {
            _cmdExecutingEventArgs = cmdExecutingEventArgs ?? throw new ArgumentNullException(nameof(cmdExecutingEventArgs));
        }

        #region ICancelEventArgs Members

        public void Cancel(string reason)
        {
            Canceled = true;
            _cmdExecutingEventArgs.Cancel(new Exception(reason));
        }

        #endregion

        #region Properties

        public Guid CommandGuid => _cmdExecutingEventArgs.CommandGuid;

        public bool Canceled { get; private set; }

        public string CancelReason => _cmdExecutingEventArgs.Exception?.Message;

        #endregion
    }
}
