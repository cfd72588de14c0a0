namespace Zallevia.FunctionTool.ElreViaService.Hook
{
    /// <summary>
    /// A key as the low-level keyboard handling sees it: its virtual key code and the modifier keys held with it.
    /// </summary>
    public struct KeyData
    {
        public KeyData(uint virtualKeyCode, bool shiftKey, bool ctrlKey, bool altKey)
        {
            VirtualKeyCode = virtualKeyCode;
            ShiftKey = shiftKey;
            CtrlKey = ctrlKey;
            AltKey = altKey;
        }

        public uint VirtualKeyCode { get; }

        public bool ShiftKey { get; }

        public bool CtrlKey { get; }

        public bool AltKey { get; }
    }
}
