using Zallevia.ElreVia.Contract;
using Zallevia.Shortcuts.Contract;
using Zallevia.Shortcuts.Contract.ActionService;
using Zallevia.ToolSuite.SDK;
using System;
using System.Linq;
using WeakMulticastDelegate = _3S.ElreVia.Utilities.WeakMulticastDelegate;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// An <see cref="IAction"/> which, when triggered, sends an event or invokes a callback.
    /// Use the <see cref="ActionsHandler.RegisterForwardingAction"/> to create one.
    /// The <see cref="ActionsHandler.RegisterAction(IAction)"/> should not be used,
    /// because the action implementation here specifically checks the state of the ElreVia service.
    /// </summary>
    public class ForwardingAction : IAction
    {
        private WeakMulticastDelegate _triggered;

        /// <summary>
        /// Needed to differentiate whether the keydata should be global or not
        /// </summary>
        private readonly bool _isGlobal;

        /// <summary>
        /// Constructor <see cref="ForwardingAction"/>
        /// </summary>
        /// <param name="id">The unique id of the action. This value is used to persist and restore the default key gestures.</param>
        /// <param name="description">The default description. Only used for the UI.</param>
        /// <param name="isGlobal">If set to <c>true</c> the action is a global action.</param>
        /// <param name="defaultKeyData">The default key gesture.</param>
        public ForwardingAction(Guid id, string description, bool isGlobal, params KeyData[] defaultKeyData)
        {
            _isGlobal = isGlobal;
            Id = id;
            Description = description;
            DefaultKeyData = defaultKeyData.Select(kd => new KeyDataForAction{ActionId = Id, IsGlobal = isGlobal, KeyData = kd}).ToArray();
        }

        /// <summary>
        /// This event is invoked for the action(s) as defined in <see cref="DefaultKeyData"/>.
        /// </summary>
        /// <value>The triggered.</value>
        public event EventHandler<KeyData> Triggered
        {
            add => _triggered = WeakMulticastDelegate.Combine(_triggered, value);
            remove => _triggered = WeakMulticastDelegate.Remove(_triggered, value);
        }

        /// <summary>
        /// Does the action. This method triggers the <see cref="Triggered" /> event when called while ElreVia is available.
        /// It is called from the global message hook/low-level keyboard hook or from the view library.
        /// </summary>
        /// <param name="keyData">The key gesture which triggers the action.</param>
        public void DoAction(KeyData keyData)
        {
            var cds = ElreVia.Singleton;
            // When ElreVia/software is unavailable return
            if (cds == null || cds.State < ElreViaState.Running || cds.State >= ElreViaState.ShuttingDown)
                return;

            cds.InvokeAsync(
                () => _triggered?.Invoke(this, keyData)
            );
        }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id { get; }

        /// <summary>
        /// Gets the "hint" for the action what it should do.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; }

        /// <summary>
        /// Manages the keydata that are assigned to the corresponding action.
        /// </summary>
        public KeyDataForAction[] DefaultKeyData { get; private set; }

        /// <summary>
        /// Sets the default KeyData-Array individually
        /// </summary>
        public void SetDefaultKeyData(KeyData[] defaultKeyData)
        {
            DefaultKeyData = defaultKeyData.Select(kd => new KeyDataForAction{ActionId = Id, IsGlobal = _isGlobal, KeyData = kd}).ToArray();
        }
    }
}
