/*
 * Wraps the platform's command manager for this service. Init builds a CdsCommand wrapper for each
 * platform command it can classify, then replaces some entries with custom edit and navigation
 * commands, and hooks the platform's executing and executed events. Callers look up or execute
 * commands by GUID. The explicit interface members and the Execute methods marshal onto the
 * ElreVia thread, while the public lookup and disable methods assert they already run there. A
 * per-object set of disabled command GUIDs, which can be saved to and loaded from JSON, is checked
 * against every selected node before a command runs, and a hit cancels the command.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.Common.Contract;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.Collections;
using Newtonsoft.Json;
using _3S.ElreVia;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Zallevia.SuiteUI.PlugInSide;
using Zallevia.Telemetry.Contract;
using System.Reflection;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    public class CommandManager : ManagerBase, ICdsCommandManager, ICdsCommandManagerEvents, IDisposable
    {
        /// <summary>
        /// Maps each platform command object to its wrapper. GetCommand, GetBatchCommand and
        /// GetCommands resolve through the platform first and then look up here, so a platform
        /// command without an entry is reported as null or skipped.
        /// </summary>
        private readonly Dictionary<ICommand, CdsCommand> _commands = new Dictionary<ICommand, CdsCommand>();
        /// <summary>
        /// Commands whose state UpdateStates refreshes on every Tick500 event; being a HashSet, a
        /// command added twice is refreshed once.
        /// </summary>
        internal readonly HashSet<CdsCommand> CyclicUpdateCommands = new HashSet<CdsCommand>();
        /// <summary>
        /// Object GUID to the command GUIDs blocked for that object; read by
        /// IsObjectCommandDisabled and persisted by the Serialize and Deserialize methods.
        /// </summary>
        private readonly MultiDictionary<Guid, Guid> _disabledObjectCommands = new MultiDictionary<Guid, Guid>();

        /// <summary>
        /// When true, the executing handler skips the per-node disabled check and forwards every
        /// command straight to subscribers.
        /// </summary>
        public bool OmitDisabledCommandCheck { get; set; }

        /// <inheritdoc />
        protected override void Init()
        {
            base.Init();

            // Stored before the loop and the event subscriptions; Dispose treats a non-null value
            // as the sign that those subscriptions exist.
            _commandManager = APEnvironment.CommandManager;

            foreach (var cmd in _commandManager.Commands)
            {
                // CreateCommand returns null for commands that are neither list, toggle nor
                // standard commands, and those get no entry.
                var command = CreateCommand(cmd);
                if (command != null)
                {
                    // Add would throw if the platform listed the same command object twice.
                    _commands.Add(cmd, command);
                }
            }
            ElreVia.Singleton.Tick500 += OnTick500;

            // Registered after the loop, so the indexer assignment in RegisterCustomCommand
            // replaces the generic wrapper already built for the same platform command.
            RegisterCustomCommand(new UndoCommand());
            RegisterCustomCommand(new RedoCommand());
            RegisterCustomCommand(new DeleteCommand());
            RegisterCustomCommand(new CopyCommand());
            RegisterCustomCommand(new CutCommand());
            RegisterCustomCommand(new PasteCommand());
            RegisterCustomCommand(new PropertiesCommand());
            RegisterCustomCommand(new NextPaneCommand());
            RegisterCustomCommand(new PreviousPaneCommand());
            RegisterCustomCommand(new NextEditorCommand());
            RegisterCustomCommand(new PreviousEditorCommand());
            // The as cast passes null when the platform command is not an IStandardCommand.
            RegisterCustomCommand(new DynamicStandardCommand(APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.Project.DisableDevice) as IStandardCommand));
            _commandManager.CommandExecuting += CommandManagerOnCommandExecuting;
            _commandManager.CommandExecuted += CommandManagerOnCommandExecuted;
        }

        private void OnTick500(object sender, object eventArgs)
        {
            this.UpdateStates();
        }

        private void RegisterCustomCommand(CdsCommandWrapper customCommand)
        {
            // A custom command whose platform counterpart could not be resolved is not registered.
            ICommand globalCommand = customCommand.ElreViaCommand;
            if (globalCommand == null)
            {
                return;
            }
            _commands[globalCommand] = customCommand;
        }

        public void UpdateStates()
        {
            var projectStructure = ElreVia.Singleton.ProjectManager.PrimaryProject;
            // With no primary project the commands still update, against an empty selection.
            var nodes = projectStructure?.SelectedSVNodes ?? EmptySvNodes;
            foreach (var command in CyclicUpdateCommands)
            {
                command.UpdateState(nodes);
            }
        }

        /// <summary>
        /// Answers whether a command is enabled without throwing: any exception from the platform
        /// lookup yields false.
        /// </summary>
        public static bool GetSafeEnabled(Guid commandGuid)
        {
            try
            {
                var commandManager = APEnvironment.CommandManager;
                if (commandManager != null)
                {
                    return commandManager.GetCommandEnabled(commandGuid);
                }

                var command = APEnvironment.CommandManager.GetCommand(commandGuid);
                return command != null && command.Enabled;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same pattern as GetSafeEnabled but for visibility; contextMenu is handed through to the
        /// platform, and any exception yields false.
        /// </summary>
        public static bool GetSafeIsVisible(Guid commandGuid, bool contextMenu)
        {
            try
            {
                var commandManager = APEnvironment.CommandManager;
                if (commandManager != null)
                {
                    return commandManager.IsCommandVisible(commandGuid, contextMenu);
                }

                var command = APEnvironment.CommandManager.GetCommand(commandGuid);
                return command != null && command.IsVisible(contextMenu);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Dictionary.Values is a live view, not a copy, so it reflects later registrations.
        /// </summary>
        public IEnumerable<CdsCommand> Commands => _commands.Values;

        /// <summary>
        /// Explicit interface members run the public implementation through
        /// ElreVia.Singleton.Invoke, so outside callers reach it on the thread that VerifyAccess
        /// demands.
        /// </summary>
        ICdsCommand ICdsCommandManager.GetCommand(Guid commandGuid)
        {
            return ElreVia.Singleton.Invoke(() => GetCommand(commandGuid));
        }

        ICdsCommand ICdsCommandManager.GetBatchCommand(string[] tokens) => ElreVia.Singleton.Invoke(() => GetBatchCommand(tokens));
        

        /// <summary>
        /// Resolves the tokens through the platform, then returns the matching wrapper; null when
        /// the platform finds no command or no wrapper was built for it.
        /// </summary>
        public CdsCommand GetBatchCommand(string[] tokens)
        {
            ElreVia.Singleton.VerifyAccess();

            var command = APEnvironment.CommandManager.GetBatchCommand(tokens);
            if (command == null)
            {
                return null;
            }

            _commands.TryGetValue(command, out var cdsCommand);
            return cdsCommand;
        }

        IEnumerable<ICdsCommand> ICdsCommandManager.GetCommands(Guid categoryGuid) => ElreVia.Singleton.Invoke(() => GetCommands(categoryGuid));

        public IEnumerable<CdsCommand> GetCommands(Guid categoryGuid)
        {
            ElreVia.Singleton.VerifyAccess();

            var cs = APEnvironment.CommandManager.GetCommands(categoryGuid);
            // An unknown category gives null, while a known category whose commands have no
            // wrappers gives an empty list.
            if (cs == null)
            {
                return null;
            }

            var ret = new List<CdsCommand>();
            foreach (var command in cs)
            {
                if (_commands.TryGetValue(command, out var cdsCommand))
                {
                    ret.Add(cdsCommand);
                }
            }
            return ret;
        }

        void ICdsCommandManager.DisableObjectCommands(Guid objectGuid, params Guid[] commandGuids) => ElreVia.Singleton.Invoke(() => this.DisableObjectCommands(objectGuid, commandGuids));

        /// <summary>
        ///   <para>
        ///     This will disable the specified commands for the specified object. Command execution is prevented for these commands for the disabled object.
        ///   </para>
        /// </summary>
        /// <param name="objectGuid">The object GUID of the object to disable the commands for.</param>
        /// <param name="commandGuids">The command GUIDs of the commands that shall be disabled for the object. If one of the already disabled commands is specified it is ignored.</param>
        /// <exception cref="ArgumentNullException">The commandGuids argument is null.</exception>
        public void DisableObjectCommands(Guid objectGuid, Guid[] commandGuids)
        {
            // The Where filter is lazy and checks the set before each Add, so a GUID repeated in
            // the array is stored once: for {X, X} the first X is added and the second is skipped.
            foreach (var commandGuid in commandGuids.Where(commandGuid => !_disabledObjectCommands.Contains(objectGuid, commandGuid)))
            {
                _disabledObjectCommands.Add(objectGuid, commandGuid);
            }
        }

        public void CleanupDisabledObjectCommands()
        {
            ElreVia.Singleton.VerifyAccess();

            // ToArray snapshots the stale keys before any removal, so the dictionary is not
            // changed while its keys are enumerated; a key counts as stale when the object manager
            // no longer finds that object in the current project.
            foreach (var objgdisabled in _disabledObjectCommands.Keys.Where(o => !APEnvironment.ObjectMgr.ExistsObject(ElreVia.Singleton.ProjectManager.ProjectHandle, o)).ToArray())
            {
                _disabledObjectCommands.Remove(objgdisabled);
            }
        }

        void ICdsCommandManager.EnableObjectCommands(Guid objectGuid, params Guid[] commandGuids) => ElreVia.Singleton.Invoke(() => this.EnableObjectCommands(objectGuid, commandGuids));


        /// <summary>
        ///   <para>Enables the specified commands for the specified object.</para>
        /// </summary>
        /// <param name="objectGuid">The object GUID of the object to enable the commands for.</param>
        /// <param name="commandGuids">The command GUIDs of the commands that shall be enabled for the object.</param>
        public void EnableObjectCommands(Guid objectGuid, Guid[] commandGuids)
        {
            ElreVia.Singleton.VerifyAccess();

            foreach (var commandGuid in commandGuids)
            {
                _disabledObjectCommands.Remove(objectGuid, commandGuid);
            }
        }

        /// <summary>
        ///   <para>Enables the previously disabled commands for the specified object.</para>
        /// </summary>
        /// <param name="objectGuid">The object GUID of the object to enable the commands for.</param>
        public void EnableAllObjectCommands(Guid objectGuid)
        {
            ElreVia.Singleton.VerifyAccess();

            // Drops the object's key together with all its command GUIDs at once.
            _disabledObjectCommands.Remove(objectGuid);
        }

        /// <summary>
        ///   <para>Clears all object command disabling.</para>
        /// </summary>
        public void ClearDisabledObjectCommands()
        {
            ElreVia.Singleton.VerifyAccess();
            
            _disabledObjectCommands.Clear();
        }

        /// <summary>
        ///   <para>Serializes disabled object commands to a new stream.</para>
        /// </summary>
        public Stream SerializeDisabledObjectCommands()
        {
            ElreVia.Singleton.VerifyAccess();

            var stream = new MemoryStream();
            // The writer is only flushed, not disposed, because disposing a StreamWriter also
            // closes the MemoryStream handed to the caller, who owns it.
            var streamWriter = new StreamWriter(stream);

            string json = JsonConvert.SerializeObject(_disabledObjectCommands, Formatting.Indented);
            streamWriter.Write(json);

            streamWriter.Flush();
            // Rewound so the caller reads the JSON from the start.
            stream.Position = 0;

            return stream;
        }

        /// <summary>
        ///   <para>Deserializes disabled object commands from the specified stream.</para>
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void DeserializeDisabledObjectCommands(Stream stream)
        {
            ElreVia.Singleton.VerifyAccess();

            try
            {
                // Disposing the reader also closes the caller's stream.
                using (var reader = new StreamReader(stream))
                {
                    // Cleared before parsing so the loaded entries replace, rather than merge
                    // with, the current set.
                    _disabledObjectCommands.Clear();
                    // Expects a JSON object whose keys are object GUIDs and whose values are
                    // arrays of command GUIDs; if the text deserializes to null, the foreach
                    // throws and the catch handles it.
                    var dictionary = JsonConvert.DeserializeObject(reader.ReadToEnd(), typeof(Dictionary<Guid, List<Guid>>)) as Dictionary<Guid, List<Guid>>;
                    foreach (KeyValuePair<Guid, List<Guid>> pair in dictionary)
                    {
                        _disabledObjectCommands.Add(pair.Key, pair.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(() => "Unable to load type display name overrides: " + ex.Message);
                // Any read or parse failure leaves no object command disabled rather than a partly
                // loaded set.
                _disabledObjectCommands.Clear();
            }
        }

        /// <summary>
        ///   <para>Returns a value indicating whether the specified command is disabled for the object.</para>
        /// </summary>
        /// <param name="objectGuid">The object GUID of the object to check.</param>
        /// <param name="commandGuid">The command GUID of the command to check.</param>
        public bool IsObjectCommandDisabled(Guid objectGuid, Guid commandGuid)
        {
            ElreVia.Singleton.VerifyAccess();

            // Cut and Delete are always reported disabled for objects whose type is an
            // IApplicationObject, whatever the stored set says; for other objects they fall
            // through to the set.
            if (commandGuid == TypeGuids.Commands.Edit.Cut || commandGuid == TypeGuids.Commands.Edit.Delete)
            {
                var metaObject = APEnvironment.ObjectMgr.GetMetaObjectStub(ElreVia.Singleton.ProjectManager.ProjectHandle, objectGuid);
                if (metaObject != null && typeof(IApplicationObject).IsAssignableFrom(metaObject.ObjectType))
                {
                    return true;
                }
            }
            else if (commandGuid == TypeGuids.Commands.View.Properties)
            {
                // Properties is never reported disabled, even if it was stored for the object.
                return false;
            }

            return _disabledObjectCommands.Contains(objectGuid, commandGuid);
        }

        public ResultVoid ExecuteCommand(Guid commandGuid, string[] args)
        {
            // Called off the ElreVia thread, the method re-enters itself through Invoke and
            // returns that call's result.
            if (ElreVia.Singleton.InvokeRequired)
            {
                return ElreVia.Singleton.Invoke(() => ExecuteCommand(commandGuid, args));
            }

            var result = GetValidCommand(commandGuid);
            if (result.HasErrors == false)
            {
                return result.Value.Execute(args);
            }
            return new ResultVoid(result.Errors);
        }

        /// <summary>
        /// Folds GetCommand's outcome into a Result: errors from InvokeHelper.SafeInvoke are passed
        /// on, a null command becomes an "Unable to get command" error with the GUID, and otherwise
        /// the wrapper is the value.
        /// </summary>
        private Result<CdsCommandWrapper> GetValidCommand(Guid commandGuid)
        {
            var commandResult = InvokeHelper.SafeInvoke(() => GetCommand(commandGuid));
            if (commandResult.HasErrors)
            {
                return new Result<CdsCommandWrapper>(null, commandResult.Errors);
            }

            if (commandResult.Value == null)
            {
                return new Result<CdsCommandWrapper>(null, new string[] { $"Unable to get command '{commandGuid}'" });
            }

            return new Result<CdsCommandWrapper>(commandResult.Value);
        }

        public ResultVoid ExecuteListCommand(Guid commandGuid, int index, bool invokedByContextMenu)
        {
            if (ElreVia.Singleton.InvokeRequired)
            {
                return ElreVia.Singleton.Invoke(() => ExecuteListCommand(commandGuid, index, invokedByContextMenu));
            }

            var result = GetValidCommand(commandGuid);
            if (result.HasErrors)
            {
                return new ResultVoid(result.Errors);
            }

            // The platform builds the batch arguments for item index; a null result is reported as
            // a cancelled operation instead of executing.
            var cmdParams = _commandManager.CreateListCommandBatchArguments(commandGuid, index, invokedByContextMenu);
            if (cmdParams == null) return new ResultVoid(new string[]{ $"Args == null (operation cancelled)" });
            return result.Value.Execute(cmdParams);
        }

        public ResultVoid ExecuteStandardCommand(Guid commandGuid, bool invokedByContextMenu)
        {
            if (ElreVia.Singleton.InvokeRequired)
            {
                return ElreVia.Singleton.Invoke(() => ExecuteStandardCommand(commandGuid, invokedByContextMenu));
            }

            var result = GetValidCommand(commandGuid);
            if (result.HasErrors)
            {
                return new ResultVoid(result.Errors);
            }
            var cmdParams = _commandManager.CreateStandardCommandBatchArguments(commandGuid, invokedByContextMenu);
            if (cmdParams == null) return new ResultVoid(new string[] { $"Args == null (operation cancelled)" });
            return result.Value.Execute(cmdParams);
        }

        public ResultVoid ExecuteTextCommand(Guid commandGuid, string text, bool invokedByContextMenu)
        {
            if (ElreVia.Singleton.InvokeRequired)
            {
                return ElreVia.Singleton.Invoke(() => ExecuteTextCommand(commandGuid, text, invokedByContextMenu));
            }

            // Unlike the other Execute methods, text commands skip the wrapper lookup and run
            // directly on the platform's command manager.
            return InvokeHelper.SafeInvoke(() => APEnvironment.CommandManager.ExecuteTextCommand(commandGuid, text, invokedByContextMenu));
        }

        public ResultVoid ExecuteToggleCommand(Guid commandGuid, bool invokedByContextMenu)
        {
            if (ElreVia.Singleton.InvokeRequired)
            {
                return ElreVia.Singleton.Invoke(() => ExecuteToggleCommand(commandGuid, invokedByContextMenu));
            }

            var result = GetValidCommand(commandGuid);
            if (result.HasErrors)
            {
                return new ResultVoid(result.Errors);
            }
            var cmdParams = _commandManager.CreateToggleCommandBatchArguments(commandGuid, invokedByContextMenu);
            if (cmdParams == null) return new ResultVoid(new string[] { $"Args == null (operation cancelled)" });
            return result.Value.Execute(cmdParams);
        }

        public ICdsCommandCategory GetCategory(Guid categoryGuid)
        {
            if (ElreVia.Singleton.InvokeRequired)
            {
                return ElreVia.Singleton.Invoke(() => GetCategory(categoryGuid));
            }

            var elreviaCategory = APEnvironment.CommandManager.GetCategory(categoryGuid);
            return new CommandCategory(elreviaCategory);
        }

        public CdsCommandWrapper GetCommand(Guid commandGuid)
        {
            ElreVia.Singleton.VerifyAccess();

            var elreviaCommand = _commandManager?.GetCommand(commandGuid);
            if (elreviaCommand == null)
            {
                return null;
            }

            _commands.TryGetValue(elreviaCommand, out var cdsCommand);
            // The as cast yields null for any entry that is a CdsCommand but not a
            // CdsCommandWrapper.
            return cdsCommand as CdsCommandWrapper;
        }

        public static CdsCommandWrapper CreateCommand(ICommand elreviaCommand)
        {
            ElreVia.Singleton.VerifyAccess();

            // List commands are handled before the TypeGuidAttribute lookup, so they are built
            // without shortcuts.
            if (elreviaCommand is IListCommand listCommand)
            {
                return new ListCommand(listCommand);
            }

            // The GUID from the TypeGuidAttribute on the command's class keys the frame's shortcut
            // lookup.
            var guid = elreviaCommand.GetType().GetCustomAttribute<TypeGuidAttribute>().Guid;
            var shortcuts = ElreVia.Singleton.Frame.GetShortcuts(guid);

            // Toggle is tested before standard, so a command implementing both interfaces becomes
            // a ToggleCommand.
            if (elreviaCommand is IToggleCommand toggleCommand)
            {
                return new ToggleCommand(toggleCommand) { Shortcuts = shortcuts };
            }

            if (elreviaCommand is IStandardCommand stdCommand)
            {
                return new StandardCommand(stdCommand) { Shortcuts = shortcuts };
            }

            return null;
        }

        public void Dispose()
        {
            // Null means Init never ran, so there are no subscriptions to remove.
            if (_commandManager != null)
            {
                _commandManager.CommandExecuting -= CommandManagerOnCommandExecuting;
                _commandManager.CommandExecuted -= CommandManagerOnCommandExecuted;
                ElreVia.Singleton.Tick500 -= OnTick500;
            }
        }

        private void CommandManagerOnCommandExecuting(object sender, CommandExecutingEventArgs e)
        {
            _logger.Debug(() => $"Executing command '{e.Command.Name}'({e.CommandGuid}) with args: {{{e.BatchArguments.ToCsvString(',', arg => arg != null ? '"' + arg + '"' : "NULL")}}}");
            
            // The first selected node for which the command is disabled cancels execution with a
            // message naming the command and the node, and the return means CommandExecuting
            // subscribers are not notified.
            if (OmitDisabledCommandCheck == false)
            {
                var nodes = ElreVia.Singleton.ProjectManager.PrimaryProject?.SelectedSVNodes;
                if (nodes != null)
                {
                    foreach (var node in nodes)
                    {
                        ElreVia.Singleton.ProjectManager.ProjectStructure.FindNode(node.ObjectGuid);
                        if (IsObjectCommandDisabled(node.ObjectGuid, e.CommandGuid))
                        {
                            var cmd = _commandManager.GetCommand(e.CommandGuid);
                            e.Cancel(new Exception(string.Format(Properties.Resources.ElreVia_CommandDisabled, cmd?.Name ?? "?", node.Name)));
                            return;
                        }
                    }
                }
            }

            // Reached only when no selected node blocks the command; subscribers receive it
            // wrapped in CdsCommandExecutingEventArgs.
            RaiseCommandExecuting(new CdsCommandExecutingEventArgs(e));
        }

        private void CommandManagerOnCommandExecuted(object sender, CommandExecutedEventArgs e)
        {
            _logger.Debug(() => $"Executed command '{e.Command.Name}'({e.CommandGuid}) with args: {{{e.BatchArguments.ToCsvString(',', arg => arg != null ? '"' + arg + '"' : "NULL")}}}");
            RaiseCommandExecuted(new CdsCommandExecutedEventArgs(e));
        }

        /// <summary>
        /// Also called by CustomCommand, which raises its executing and executed events through
        /// these two methods.
        /// </summary>
        protected internal virtual void RaiseCommandExecuting(ICdsCommandExecutingEventArgs args)
        {
            _commandExecutingEventSource.Invoke(this, args);
        }

        protected internal virtual void RaiseCommandExecuted(ICdsCommandExecutedEventArgs args)
        {
            _commandExecutedEventSource.Invoke(this, args);
        }

        private readonly EventSource<ICdsCommandManager, ICdsCommandExecutedEventArgs> _commandExecutedEventSource = new EventSource<ICdsCommandManager, ICdsCommandExecutedEventArgs>();
        private readonly EventSource<ICdsCommandManager, ICdsCommandExecutingEventArgs> _commandExecutingEventSource = new EventSource<ICdsCommandManager, ICdsCommandExecutingEventArgs>();

        /// <summary>
        /// One logger shared by all instances, named after the declaring type.
        /// </summary>
        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod()?.DeclaringType);
        private ICommandManager12 _commandManager;
        /// <summary>
        /// Shared empty selection used when no primary project exists.
        /// </summary>
        private static readonly ISVNode[] EmptySvNodes = Array.Empty<ISVNode>();

        public IEventSource<ICdsCommandManager, ICdsCommandExecutedEventArgs> CommandExecuted => _commandExecutedEventSource;

        public IEventSource<ICdsCommandManager, ICdsCommandExecutingEventArgs> CommandExecuting => _commandExecutingEventSource;
    }
}
