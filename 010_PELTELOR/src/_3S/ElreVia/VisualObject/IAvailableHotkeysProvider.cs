using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Provides the modifiers and keys that are available for hotkeys
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableHotkeysProvider
    {
        /// <summary>
        /// Modifier keys that are available
        /// </summary>
        HotkeyModifiers AvailableModifiers { get; }

        /// <summary>
        /// Canonical names of the keys that are available
        /// </summary>
        string[] AvailableKeys { get; }

        /// <summary>
        /// Returns the key code of the key with the given canonical name
        /// </summary>
        /// <param name="stCanonicalKeyName">canonical name of the key</param>
        /// <returns>key code of the key</returns>
        int GetKeyCodeByCanonicalKeyName(string stCanonicalKeyName);

        /// <summary>
        /// Returns the localized name of the key with the given canonical name
        /// </summary>
        /// <param name="stCanonicalKeyName">canonical name of the key</param>
        /// <returns>localized name of the key</returns>
        string GetLocalizedKeyName(string stCanonicalKeyName);
    }

    /// <summary>
    /// Represents modifier keys used while describing a hotkey
    /// </summary>
    /// <exclude />
    [Flags]
    public enum HotkeyModifiers
    {
        /// <summary>
        /// No modifier keys
        /// </summary>
        [ReleasedEnumMember]
        None = 0,
        /// <summary>
        /// Shift key modifier
        /// </summary>
        [ReleasedEnumMember]
        Shift = 1,
        /// <summary>
        /// Alt key modifier
        /// </summary>
        [ReleasedEnumMember]
        Alt = 2,
        /// <summary>
        /// Control modifier
        /// </summary>
        [ReleasedEnumMember]
        Control = 4,

        /// <summary>
        /// Represents all common system modifiers
        /// </summary>
        [ReleasedEnumMember]
        AllKnownModifiers = Shift | Alt | Control
    }

    /// <summary>
    /// Represents keys used while describing a hotkey
    /// </summary>
    /// <comments>
    /// This list is extracted from KeysConverter.NativeKeys
    /// </comments>
    /// <exclude />
    public enum HotkeysKeyCode
    {
        /// <summary>
        /// Invalid value
        /// </summary>
        [ReleasedEnumMember]
        InvalidKeyCode = -1,

        /// <summary>
        /// BACKSPACE key
        /// </summary>
        [ReleasedEnumMember]
        Back = 0x8,

        /// <summary>
        /// TAB key
        /// </summary>
        [ReleasedEnumMember]
        Tab = 0x9,

        /// <summary>
        /// ENTER key
        /// </summary>
        [ReleasedEnumMember]
        Return = 0xD,

        /// <summary>
        /// PAUSE key 
        /// </summary>
        [ReleasedEnumMember]
        Pause = 0x13,

        /// <summary>
        /// ESC key
        /// </summary>
        [ReleasedEnumMember]
        Escape = 0x1B,

        /// <summary>
        /// SPACEBAR key
        /// </summary>
        [ReleasedEnumMember]
        Space = 0x20,

        /// <summary>
        /// PAGE UP key
        /// </summary>
        [ReleasedEnumMember]
        Prior = 0x21,

        /// <summary>
        /// PAGE DOWN key
        /// </summary>
        [ReleasedEnumMember]
        Next = 0x22,

        /// <summary>
        /// END key
        /// </summary>
        [ReleasedEnumMember]
        End = 0x23,

        /// <summary>
        /// HOME key
        /// </summary>
        [ReleasedEnumMember]
        Home = 0x24,

        /// <summary>
        /// LEFT ARROW key
        /// </summary>
        [ReleasedEnumMember]
        Left = 0x25,

        /// <summary>
        /// UP ARROW key
        /// </summary>
        [ReleasedEnumMember]
        Up = 0x26,

        /// <summary>
        /// RIGHT ARROW key
        /// </summary>
        [ReleasedEnumMember]
        Right = 0x27,

        /// <summary>
        /// DOWN ARROW key
        /// </summary>
        [ReleasedEnumMember]
        Down = 0x28,

        /// <summary>
        /// PRINT key
        /// </summary>
        [ReleasedEnumMember]
        Print = 0x2A,

        /// <summary>
        /// INS key
        /// </summary>
        [ReleasedEnumMember]
        Insert = 0x2D,

        /// <summary>
        /// DEL key
        /// </summary>
        [ReleasedEnumMember]
        Delete = 0x2E,

        /// <summary>
        /// 0 key
        /// </summary>
        [ReleasedEnumMember]
        Num_0 = 0x30,

        /// <summary>
        /// 9 key
        /// </summary>
        [ReleasedEnumMember]
        Num_9 = 0x39,

        /// <summary>
        /// A key
        /// </summary>
        [ReleasedEnumMember]
        Char_A = 0x41,

        /// <summary>
        /// Z key
        /// </summary>
        [ReleasedEnumMember]
        Char_Z = 0x5A,

        /// <summary>
        /// 0 key on numpad (NUM 0)
        /// </summary>
        [ReleasedEnumMember]
        Numpad0 = 0x60,

        /// <summary>
        /// 1 key (NUM 1)
        /// </summary>
        [ReleasedEnumMember]
        Numpad1 = 0x61,

        /// <summary>
        /// 2 key (NUM 2)
        /// </summary>
        [ReleasedEnumMember]
        Numpad2 = 0x62,

        /// <summary>
        /// 3 key (NUM 3)
        /// </summary>
        [ReleasedEnumMember]
        Numpad3 = 0x63,

        /// <summary>
        /// 4 key (NUM 4)
        /// </summary>
        [ReleasedEnumMember]
        Numpad4 = 0x64,

        /// <summary>
        /// 5 key (NUM 5)
        /// </summary>
        [ReleasedEnumMember]
        Numpad5 = 0x65,

        /// <summary>
        /// 6 key (NUM 6)
        /// </summary>
        [ReleasedEnumMember]
        Numpad6 = 0x66,

        /// <summary>
        /// 7 key (NUM 7)
        /// </summary>
        [ReleasedEnumMember]
        Numpad7 = 0x67,

        /// <summary>
        /// 8 key (NUM 8)
        /// </summary>
        [ReleasedEnumMember]
        Numpad8 = 0x68,

        /// <summary>
        /// 9 key (NUM 9)
        /// </summary>
        [ReleasedEnumMember]
        Numpad9 = 0x69,

        /// <summary>
        /// * key (NUM *)
        /// </summary>
        [ReleasedEnumMember]
        Multiply = 0x6a,

        /// <summary>
        /// + key (NUM +)
        /// </summary>
        [ReleasedEnumMember]
        Add = 0x6b,

        /// <summary>
        /// Separator key (NUM Separator)
        /// </summary>
        [ReleasedEnumMember]
        Separator = 0x6c,

        /// <summary>
        /// - key (NUM -)
        /// </summary>
        [ReleasedEnumMember]
        Subtract = 0x6d,

        /// <summary>
        /// . key (NUM .)
        /// </summary>
        [ReleasedEnumMember]
        Decimal = 0x6e,

        /// <summary>
        /// / key (NUM /)
        /// </summary>
        [ReleasedEnumMember]
        Divide = 0x6f,

        /// <summary>
        /// F1 key
        /// </summary>
        [ReleasedEnumMember]
        F1 = 0x70,

        /// <summary>
        /// F2 key
        /// </summary>
        [ReleasedEnumMember]
        F2 = 0x71,

        /// <summary>
        /// F3 key
        /// </summary>
        [ReleasedEnumMember]
        F3 = 0x72,

        /// <summary>
        /// F4 key
        /// </summary>
        [ReleasedEnumMember]
        F4 = 0x73,

        /// <summary>
        /// F5 key
        /// </summary>
        [ReleasedEnumMember]
        F5 = 0x74,

        /// <summary>
        /// F6 key
        /// </summary>
        [ReleasedEnumMember]
        F6 = 0x75,

        /// <summary>
        /// F7 key
        /// </summary>
        [ReleasedEnumMember]
        F7 = 0x76,

        /// <summary>
        /// F8 key
        /// </summary>
        [ReleasedEnumMember]
        F8 = 0x77,

        /// <summary>
        /// F9 key
        /// </summary>
        [ReleasedEnumMember]
        F9 = 0x78,

        /// <summary>
        /// F1O key
        /// </summary>
        [ReleasedEnumMember]
        F10 = 0x79,

        /// <summary>
        /// F11 key
        /// </summary>
        [ReleasedEnumMember]
        F11 = 0x7a,

        /// <summary>
        /// F12 key
        /// </summary>
        [ReleasedEnumMember]
        F12 = 0x7b,

        /// <summary>
        /// F13 key
        /// </summary>
        [ReleasedEnumMember]
        F13 = 0x7c,

        /// <summary>
        /// F14 key
        /// </summary>
        [ReleasedEnumMember]
        F14 = 0x7d,

        /// <summary>
        /// F15 key
        /// </summary>
        [ReleasedEnumMember]
        F15 = 0x7e,

        /// <summary>
        /// F16 key
        /// </summary>
        [ReleasedEnumMember]
        F16 = 0x7f,

        /// <summary>
        /// F17 key
        /// </summary>
        [ReleasedEnumMember]
        F17 = 0x80,

        /// <summary>
        /// F18 key
        /// </summary>
        [ReleasedEnumMember]
        F18 = 0x81,

        /// <summary>
        /// F19 key
        /// </summary>
        [ReleasedEnumMember]
        F19 = 0x82,

        /// <summary>
        /// F20 key
        /// </summary>
        [ReleasedEnumMember]
        F20 = 0x83,

        /// <summary>
        /// F21 key
        /// </summary>
        [ReleasedEnumMember]
        F21 = 0x84,

        /// <summary>
        /// F22 key
        /// </summary>
        [ReleasedEnumMember]
        F22 = 0x85,

        /// <summary>
        /// F23 key
        /// </summary>
        [ReleasedEnumMember]
        F23 = 0x86,

        /// <summary>
        /// F24 key
        /// </summary>
        [ReleasedEnumMember]
        F24 = 0x87,

        /// <summary>
        /// F25 key
        /// </summary>
        [ReleasedEnumMember]
        F25 = 0x88,

        /// <summary>
        /// F26 key
        /// </summary>
        [ReleasedEnumMember]
        F26 = 0x89,

        /// <summary>
        /// F27 key
        /// </summary>
        [ReleasedEnumMember]
        F27 = 0x8a,

        /// <summary>
        /// F28 key
        /// </summary>
        [ReleasedEnumMember]
        F28 = 0x8b,

        /// <summary>
        /// F29 key
        /// </summary>
        [ReleasedEnumMember]
        F29 = 0x8c,

        /// <summary>
        /// F30 key
        /// </summary>
        [ReleasedEnumMember]
        F30 = 0x8d,

        /// <summary>
        /// Start of the range for extensible keyboards
        /// </summary>
        [ReleasedEnumMember]
        ExtensibleStart = 0x0100,

        /// <summary>
        /// End of the range for extensible keyboards
        /// </summary>
        [ReleasedEnumMember]
        ExtensibleEnd = 0x01FF
    }

    /// <summary>
    /// Indicates the type of a global open numpad or keyboard
    /// </summary>
    /// <exclude />
    [TypeGuid("{550F8EE0-C42E-42F0-B253-4FADF0C12BDF}")]
    public enum GlobalOpenNumpadKeypadType
    {
        /// <summary>
        /// Open global dialog centered like a normal dialog
        /// </summary>
        [ReleasedEnumMember]
        OpenCentered,

        /// <summary>
        /// Open global dialog centered on the element which is passed as an argument
        /// </summary>
        [ReleasedEnumMember]
        OpenCenteredOnElement,

        /// <summary>
        /// Open global dialog next to the element which is passed as an argument
        /// </summary>
        [ReleasedEnumMember]
        OpenNextToElement,

        /// <summary>
        /// Open global dialog at the specific position
        /// </summary>
        [ReleasedEnumMember]
        OpenAtSpecificPosition
    }

    /// <summary>
    /// Indicates the type of the action which has to be done for the hmi package
    /// </summary>
    /// <exclude />
    public enum HMIBuildType
    {
        /// <summary>
        /// Data has to be downloaded to HMI.
        /// </summary>
        [ReleasedEnumMember]
        DownloadToHmi = 0,

        /// <summary>
        /// Creates an HMI-Package.
        /// </summary>
        [ReleasedEnumMember]
        BuildHMIPackage = 1,

        /// <summary>
        /// Downloads the data to an HMI-device and starts the hmi application.
        /// </summary>
        [ReleasedEnumMember]
        DownloadAndStart = 2,

        /// <summary>
        /// No action to do after build.
        /// </summary>
        [ReleasedEnumMember]
        NoAction = 3
    }

    /// <summary>
    /// Describes the types of time when the build for a HMI could take place
    /// </summary>
    /// <exclude />
    public enum HMIBuildTime
    {
        /// <summary>
        /// HMI is built after downloading the project
        /// </summary>
        [ReleasedEnumMember]
        AfterDownloadToPlc = 0,

        /// <summary>
        /// HMI is built after the last bootproject was created
        /// </summary>
        [ReleasedEnumMember]
        AfterBootprojectCreation,

        /// <summary>
        /// HMI is built manually only
        /// </summary>
        [ReleasedEnumMember]
        ManuallyOnly,

        /// <summary>
        /// HMI is built after creation of the last bootproject and after the download of the project
        /// </summary>
        [ReleasedEnumMember]
        AfterDownloadAndBootprojectCreation
    }
}
