/*
 * Supplies two global forwarding actions, a Shift+Escape action and a shortcut action, and reports
 * their default key bindings. Both actions are built once in the constructor and kept in a fixed
 * array, so GetActions and GetDefaultKeyDataForActions always work over those same two.
 * SetShortcuts is the only way to change bindings at runtime: it replaces the shortcut action's
 * keys and then raises Refresh so subscribers can reload them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zallevia.Common.Contract;
using Zallevia.Shortcuts.Contract;
using Zallevia.Shortcuts.Contract.ActionService;
using IAction = Zallevia.Shortcuts.Contract.ActionService.IAction;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    public class ActionService : IActionService2
    {
        private readonly IEnumerable<ForwardingAction> _actions;
        private readonly EventSource<IActionService, bool> _refresh = new EventSource<IActionService, bool>();

        public ActionService()
        {
            Id = _actionServiceGuid;
            // Global action whose default binding is Escape with Shift held.
            HideOutputTabAction = new ForwardingAction(_hideOutputTabActionGuid, "Shift+Esc forwarding action", isGlobal: true, new KeyData(Key.Escape, ModifierKeys.Shift));
            ShortcutAction = new ForwardingAction(_shortcutActionGuid, "Shortcuts", isGlobal: true);
            // The array is built once, so GetActions returns the same instance on every call.
            _actions = new[] { HideOutputTabAction, ShortcutAction };
        }

        public IEnumerable<IAction> GetActions()
        {
            return _actions;
        }

        public IEnumerable<KeyDataForAction> GetDefaultKeyDataForActions()
        {
            // Flattens the default bindings of both actions into one sequence; Distinct drops
            // repeated entries by their equality.
            return _actions.SelectMany(action => action.DefaultKeyData).Distinct();
        }

        public void SetShortcuts(KeyData[] keyData)
        {
            ShortcutAction.SetDefaultKeyData(keyData);
            // Refresh is raised on a thread-pool thread with true, so SetShortcuts returns before
            // subscribers run and handlers must not assume the caller's thread.
            Task.Run(() => _refresh.Invoke(this, true));
        }

        private static readonly Guid _actionServiceGuid = new Guid("{E3C1DD50-B58B-436A-AA09-057B401ABF81}");
        private static readonly Guid _hideOutputTabActionGuid = new Guid("{295B3578-BBDE-41DF-A3C1-774A236B8B3F}");
        private static readonly Guid _shortcutActionGuid = new Guid("{0F097391-A697-4E00-BB32-24B5F2666BD0}");

        public Guid Id { get; }

        public ForwardingAction HideOutputTabAction { get; }

        public ForwardingAction ShortcutAction { get; }

        public IEventSource<IActionService, bool> Refresh => _refresh;
    }
}
