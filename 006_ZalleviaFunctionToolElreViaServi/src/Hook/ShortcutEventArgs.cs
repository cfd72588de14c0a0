using System;
using System.Windows.Input;

namespace Zallevia.FunctionTool.ElreViaService.Hook
{
    /// <summary>
    /// For the webview as well as for the low-level keyboard message handling
    /// </summary>
    public class ShortcutEventArgs :EventArgs
    {
        /// <summary>
        /// Contains the key being pressed with its modifier keys plus additional information like whether it was released
        /// </summary>
        public ShortcutEventArgs(KeyData keyData)
        {
            KeyData = keyData;
            Key = KeyInterop.KeyFromVirtualKey((int)keyData.VirtualKeyCode);
        }

        /// <summary>
        /// Gets the key from the <see cref="KeyData"/>, without modifiers
        /// </summary>
        public Key Key { get; private set; }
        /// <summary>
        /// Contains the <see cref="KeyData"/> with additional information like whether the keydown event also contained modifier keys
        /// </summary>
        public KeyData KeyData { get; }
        /// <summary>
        /// Gets a value indicating whether the event has already been processed, for instance by a shortcut handling function
        /// </summary>
        public bool Processed { get; private set; }
        /// <summary>
        /// Sets the event as processed, indicating it's already been taken care of.
        /// </summary>
        public void SetProcessed()
        {
            Processed = true;
        }
    }
}
