using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.Core.Commands;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.ToolSuite.SDK;
using EventArgs = System.EventArgs;
using ICommand = System.Windows.Input.ICommand;
using WeakMulticastDelegate = _3S.ElreVia.Utilities.WeakMulticastDelegate;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Specialized <see cref="CdsCommandWrapper"/> representing a list command element.
    /// </summary>
    public sealed class ListCommand : CdsCommandWrapper, ICdsListCommand
    {
        /// <summary>
        /// Gets the sub commands.
        /// </summary>
        /// <value>The sub commands.</value>
        public IEnumerable<SubCommand> SubCommands { get; private set; }

        private readonly List<SubCommand> _subCommands;
        private WeakMulticastDelegate _updated;

        /// <summary>
        /// Constructor <see cref="ListCommand"/>
        /// </summary>
        /// <param name="elreviaCommand">The elrevia command.</param>
        public ListCommand(IListCommand elreviaCommand)
            : base(elreviaCommand)
        {
            // private field used in ctor and we can't yet call virtual / non-private methods.
            _subCommands = new List<SubCommand>();
            // Then expose readonly collection.
            SubCommands = new ReadOnlyCollection<SubCommand>(_subCommands);
        }

        /// <summary>
        /// Creates the batch arguments.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The batch arguments for the sub command at <paramref name="index" />.</returns>
        public string[] CreateBatchArguments(int index)
        {
            return ElreVia.Singleton.Invoke(() => ((IListCommand) ElreViaCommand).CreateBatchArguments(index));
        }

        /// <summary>
        /// Creates the batch arguments.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="invokedByContextMenu">Whether the command is invoked by the context menu.</param>
        public string[] CreateBatchArguments(int index, bool invokedByContextMenu)
        {
            return ElreVia.Singleton.Invoke(() => (ElreViaCommand as IListCommand2)?.CreateBatchArguments(index, invokedByContextMenu));
        }

        /// <summary>
        /// Gets the sub command icon
        /// <example>
        /// Using the method with the shortcut command from cds looks like
        /// <err>
        /// <para>var icons = listSub.GetSubCommandIcons&lt;ImageSource&gt;();</para>
        /// <para>foreach (var icon in icons)</para>
        /// <para>MenuItems.Add(new Windows.Controls.MenuItem(){Header = "test", Icon = icon});</para>
        /// </err>
        /// </example>
        /// </summary>
        /// <typeparam name="T">The preferred type for the icons</typeparam>
        public T[] GetSubCommandIcons<T>()
        {
            return ElreVia.Singleton.Invoke(() =>
            {
                if (!(ElreViaCommand is IListCommand3 command3))
                    return null;
                return command3.SubcommandIcons.OfType<T>().ToArray();
            });
        }

        #region Implementation of ICdsListCommand

        /// <summary>
        /// Gets the available subcommand names.
        /// </summary>
        /// <value>The sub commands.</value>
        string[] ICdsListCommand.SubCommands
        {
            get
            {
                return ElreVia.Singleton.Invoke(() => ((IListCommand) ElreViaCommand).Subcommands);
            }
        }

        /// <summary>
        /// Gets the default index of the commands.
        /// </summary>
        int ICdsListCommand.DefaultIndex
        {
            get
            {
                return ElreVia.Singleton.Invoke(() =>
                {
                    var result = -2;
                    if (!(ElreViaCommand is IListCommand4 command))
                        return result;
                    result = command.DefaultIndex;

                    return result;
                });
            }
        }

        /// <summary>
        /// Occurs when the command information is updated.
        /// </summary>
        public event EventHandler Updated
        {
            add => _updated = WeakMulticastDelegate.Combine(_updated, value);
            remove => _updated = WeakMulticastDelegate.Remove(_updated, value);
        }
        #endregion

        #region Overrides of CdsCommand

        /// <inheritdoc />
        protected override void OnUpdateState()
        {
            base.OnUpdateState();
            if (!Enabled)
            {
                if (_subCommands.Count > 0)
                {
                    _subCommands.Clear();
                    _updated?.Invoke(this, EventArgs.Empty);
                }
                return;
            }

            var listCommand = (IListCommand) ElreViaCommand;
            var listCommand3 = ElreViaCommand as IListCommand3;

            var subCommands = listCommand.Subcommands;
            var icons = listCommand3?.SubcommandIcons ?? new Icon[subCommands.Length];

            // Populate known sub commands
            for (var i = 0; i < subCommands.Length; i++)
            {
                var subCommand = subCommands[i];
                if (!_allSubCommandsByName.ContainsKey(subCommand))
                    _allSubCommandsByName.Add(subCommand, new SubCommand(this, subCommand, icons?[i]));
            }

            // Stop if SubCommands are still identical
            if (_subCommands.Count == subCommands.Length && _subCommands.Select(item => item.Name).SequenceEqual(subCommands))
                return;

            _subCommands.Clear();
            var index = 0;
            foreach (var subCommand in subCommands)
            {
                var registeredSubCommand = _allSubCommandsByName[subCommand];
                registeredSubCommand.Index = index++;
                _subCommands.Add(registeredSubCommand);
            }

            _updated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Execute the specified command with given args.
        /// </summary>
        /// <param name="subCommand">The sub command.</param>
        /// <param name="parameter">The parameter.</param>
        private void Execute(SubCommand subCommand, object parameter)
        {
            var listCommand = (IListCommand) ElreViaCommand;
            var index = Array.FindIndex(listCommand.Subcommands, item => item == subCommand.Name);

            // ReSharper disable once UseDeconstruction
            var args = index < 0 ? null : listCommand.CreateBatchArguments(index);
            if (args == null)
                return;

            RaiseExecuting(subCommand, args, parameter);
            APEnvironment.CommandManager.ExecuteCommand(CommandGuid, args);
        }

        /// <inheritdoc />
        protected override ResultVoid Execute(string[] args, object parameter)
        {
            return ResultVoid.Default;
        }
        #endregion Overrides of CdsCommand

        /// <summary>
        /// available sub commands
        /// </summary>
        private readonly Dictionary<string, SubCommand> _allSubCommandsByName = new Dictionary<string, SubCommand>();

        /// <summary>
        /// Represents a child of a container command.
        /// </summary>
        public class SubCommand : RemoteBindableBase, ICommand
        {
            private readonly ListCommand _parentCommand;

            /// <summary>
            /// Constructor <see cref="SubCommand"/>
            /// </summary>
            /// <param name="parentCommand">The parent command.</param>
            /// <param name="name">The name.</param>
            /// <param name="smallIcon">The small icon.</param>
            public SubCommand(ListCommand parentCommand, string name, Icon smallIcon = null)
            {
                _parentCommand = parentCommand;
                Name = name;
                SmallIcon = smallIcon;
            }

            /// <summary>
            /// Gets the name.
            /// </summary>
            /// <value>
            /// The name.
            /// </value>
            public string Name { get; private set; }

            /// <summary>
            /// Gets the index.
            /// </summary>
            /// <value>
            /// The index.
            /// </value>
            public int Index { get; internal set; }

            /// <summary>
            /// Gets the small icon.
            /// </summary>
            /// <value>
            /// The small icon.
            /// </value>
            public Icon SmallIcon { get; private set; }

            /// <summary>
            /// Gets the parent <see cref="ListCommand"/> this <see cref="ListCommand.SubCommand"/> belongs to.
            /// </summary>
            /// <value>The parent <see cref="ListCommand" />.</value>
            public ListCommand ParentCommand => _parentCommand;

            /// <summary>
            /// Explicitly execute this <see cref="SubCommand"/>.
            /// </summary>
            /// <param name="parameter">The parameter.</param>
            void ICommand.Execute(object parameter)
            {
                _parentCommand.Execute(this, parameter);
            }

            /// <summary>
            /// Determines whether this instance can execute.
            /// </summary>
            /// <param name="parameter">The parameter.</param>
            /// <returns>
            ///   <c>true</c> if this instance can execute otherwise, <c>false</c>.
            /// </returns>
            bool ICommand.CanExecute(object parameter) => true;

            /// <inheritdoc/>
            event EventHandler ICommand.CanExecuteChanged
            {
                // ReSharper disable once ValueParameterNotUsed
                add { }
                // ReSharper disable once ValueParameterNotUsed
                remove { }
            }
        }
    }
}
