using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using _3S.ElreVia.Core.Views;
using Zallevia.FunctionTool.ElreViaService.Hook;
using ContractKeyData = Zallevia.Shortcuts.Contract.KeyData;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Knows the IDE's configured shortcuts: gives them per command, and raises <see cref="Triggered"/>
    /// when the suite forwards a key that is one of them.
    /// </summary>
    public class ShortcutManager
    {
        private readonly IShortcutConfiguration _configuration;

        public ShortcutManager(IShortcutConfiguration configuration)
        {
            _configuration = configuration;
            var actionService = ElreVia.Singleton.GetInstance<ActionService>();
            if (actionService != null)
            {
                actionService.ShortcutAction.Triggered += OnShortcutActionTriggered;
            }
        }

        public event EventHandler<ShortcutEventArgs> Triggered;

        public Shortcut[] GetShortcuts(Guid commandGuid)
        {
            return _configuration?.GetShortcuts(commandGuid) ?? Array.Empty<Shortcut>();
        }

        private void OnShortcutActionTriggered(object sender, ContractKeyData keyData)
        {
            var hookKeyData = new KeyData((uint)KeyInterop.VirtualKeyFromKey(keyData.Key),
                keyData.Modifiers.HasFlag(ModifierKeys.Shift),
                keyData.Modifiers.HasFlag(ModifierKeys.Control),
                keyData.Modifiers.HasFlag(ModifierKeys.Alt));
            ProcessKey(hookKeyData);
        }

        /// <summary>Raises <see cref="Triggered"/> when the key is a configured shortcut; true when it was processed.</summary>
        public bool ProcessKey(KeyData keyData)
        {
            var keys = (Keys)keyData.VirtualKeyCode
                       | (keyData.ShiftKey ? Keys.Shift : Keys.None)
                       | (keyData.CtrlKey ? Keys.Control : Keys.None)
                       | (keyData.AltKey ? Keys.Alt : Keys.None);
            if (_configuration == null || !_configuration.CommandGuids.Any(c => GetShortcuts(c).Any(s => (Keys)s == keys)))
            {
                return false;
            }

            var args = new ShortcutEventArgs(keyData);
            Triggered?.Invoke(this, args);
            return args.Processed;
        }
    }
}
