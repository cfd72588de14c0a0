/*
 * Colors robot program text line by line and drives the editor's completion list for it.
 * MarkTokens splits each line into whitespace, words, comments, disabled lines, strings, numbers,
 * operators and invalid characters, and looks each word up in the static keyword, type and command
 * sets. It keeps no state between lines and returns a null context. On typing, AfterUserInput and
 * OpenIntellisenseOnUserInput read the word at the caret through FindPreSelection, which accepts
 * only identifier-like tokens that MarkTokens produced, and fill the list from
 * GetMatchingIntelliSenseItemsSorted; that method merges the static items built once in the
 * constructor with global, project and program variables parsed anew on every call, and the
 * program and project lookups depend on ParentProgramEditorGuid being set to the edited program
 * first. FindMatchingBracket walks tokens across lines with GetNextToken to pair brackets and
 * blocks.
 */
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.FTLEditor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Zallevia.Robotics
{
    /// <summary>
    /// Controls the behaviour of IntelliSense window for FTL program editor.
    /// </summary>
    public class FTLTokenMarker : ITokenMarker, IFTLTokenMarker
    {
        /// <summary>
        /// reserved identifier for tokens that do not fall into one of the other types
        /// </summary>
        public static readonly byte UNKNOWN = 0;
        /// <summary>
        /// white space
        /// </summary>
        public static readonly byte WHITESPACE = 1;
        /// <summary>
        /// normal identifier
        /// </summary>
        public static readonly byte IDENTIFIER = 2;
        /// <summary>
        /// language construct that is part of the standard
        /// </summary>
        public static readonly byte KEYWORD = 3;
        /// <summary>
        /// comments
        /// </summary>
        public static readonly byte COMMENT = 4;
        /// <summary>
        /// a string literal
        /// </summary>
        public static readonly byte STRING = 5;
        /// <summary>
        /// an integer number
        /// </summary>
        public static readonly byte INTEGER = 6;
        /// <summary>
        /// a floating point number
        /// </summary>
        public static readonly byte REAL = 7;
        /// <summary>
        /// operators Like ;:.=&gt;&lt;+&amp;- *[]()
        /// </summary>
        public static readonly byte OPERATOR = 8;
        /// <summary>
        /// disabled code
        /// </summary>
        public static readonly byte DISABLED = 9;
        /// <summary>
        /// Built-in data types
        /// </summary>
        public static readonly byte BUILTIN_TYPE = 10;
        /// <summary>
        /// Known data types
        /// </summary>
        public static readonly byte KNOWN_TYPE = 11;
        /// <summary>
        /// FTL commands
        /// </summary>
        public static readonly byte FTL_COMMAND = 12;
        /// <summary>
        /// invalid character
        /// </summary>
        public static readonly byte INVALID = 100;


        // All autocomplete-commands of FTL.
        public static readonly HashSet<string> FTL_COMMANDS = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "StopProgram",
            "StopMove",
            "PTP",
            "Lin",
            "CircIp",
            "Vel",
            "Acc",
            "Jerk",
            "SetPtpDynamics",
            "OvlVel",
            "OvlCart",
            "Ovr",
            "DynOvr",
            "SetInfo",
            "SetWarning",
            "SetError",
            "WaitTime",
            "WaitOnPath",
            "SetRefSys",
            "SetRefSysWorld",
            "SetRefSys3P",
            "RefAxis",
            "RefAxisAsync",
            "WaitRefFinished",
            "IsAxisReferenced"
        };

        /// <summary>
        /// Case-insensitive table with one key for each name in FTL_COMMANDS. Each list holds a
        /// command's parameters in call order, built from a name such as Pos, a type text such as
        /// POSITION, a description and example lines. Only the first parameter of a command carries
        /// a description or examples; later ones leave both empty. A type text such as "REAL
        /// (optional)" keeps the optional marker inside the type string. StopProgram and StopMove
        /// have empty lists, while entries such as SetRefSysWorld use one parameter with empty name
        /// and type just to hold the help text.
        /// </summary>
        public static readonly Dictionary<string, List<IFTLCommandParameter>> FTL_COMMANDS_PARAMETER_MAP = new Dictionary<string, List<IFTLCommandParameter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "StopProgram", new List<IFTLCommandParameter>{ } },
            { "StopMove", new List<IFTLCommandParameter>{ } },
            { "PTP", new List<IFTLCommandParameter>{ new FTLCommandParameter("Pos", "POSITION", "Point-To-Point movement", new List<string>{
                    "PTP(p1)",
                    "PTP(CARTPOS#(95.09592, -97.94082, 218.0603, 87.99482, 0.0, 0.0))",
                    "PTP(AXISPOS#(Y := 2.0, A := 5.0))",
                    "PTP(AXISPOS#(95.09592, -97.94082, 218.0603, 87.99482, 0.0, 0.0))",
                    "PTP(AXISPOS#(A1 := 2.0, A3 := 5.0))" }) }
            },
            { "Lin", new List<IFTLCommandParameter>{ new FTLCommandParameter("Pos", "POSITION", "Linear movement from start position to target position", new List<string>{
                    "Lin( <Pos> )"}) }
            },
            { "CircIp", new List<IFTLCommandParameter>{ new FTLCommandParameter("IpPos", "POSITION", "Circular movement with grid point", new List<string>{
                    "Circlp( <IpPos>, <Pos> )" }),
                    new FTLCommandParameter("Pos", "POSITION", "", new List<string>{}) }
            },
            { "Vel", new List<IFTLCommandParameter>{ new FTLCommandParameter("Mode", "DYNAMICTYPE", "Velocity of a cartesian and a PTP movement", new List<string>{
                    "Vel( <Mode>, <Value> )" }),
                    new FTLCommandParameter("Value", "REAL", "", new List<string>{}) }
            },
            { "Acc", new List<IFTLCommandParameter>{ new FTLCommandParameter("Mode", "DYNAMICTYPE", "Acceleration or deceleration for PTP and cartesian movements of the kinematic", new List<string>{
                    "Acc( <Mode>, <Acc>, <Dec> )" }),
                    new FTLCommandParameter("Acc", "REAL", "", new List<string>{}),
                    new FTLCommandParameter("Dec", "REAL (optional)", "", new List<string>{}) }
            },
            { "Jerk", new List<IFTLCommandParameter>{ new FTLCommandParameter("Mode", "DYNAMICTYPE", "Jerk for PTP and cartesian movements", new List<string>{
                    "Jerk( <Mode>, <Value> )" }),
                    new FTLCommandParameter("Value", "REAL", "", new List<string>{}) }
            },
            { "SetPtpDynamics", new List<IFTLCommandParameter>{ new FTLCommandParameter("Value", "REAL", "Reduces the dynamic of PTP commands by connecting velocity and jerk. The velocity is not connected.", new List<string>{
                    "SetPtpDynamics( <Value> )"}) }
            },
            { "OvlVel", new List<IFTLCommandParameter>{ new FTLCommandParameter("Value", "REAL", "For speed override, a degree of override is specified with a percentage value.", new List<string>{
                    "OvlVel( <Value> )"}) }
            },
            { "OvlCart", new List<IFTLCommandParameter>{ new FTLCommandParameter("Distance", "REAL", "During geometric overriding, the deviations from the programmed end position are defined. In contrast to speed grinding, the offset is specified geometrically, i.e. in units of length or angle.", new List<string>{
                    "OvlCart( <Distance> )"}) }
            },
            { "Ovr", new List<IFTLCommandParameter>{ new FTLCommandParameter("Value", "REAL", "Can set a value directly in the program. The value is not reverted after the end of the program.", new List<string>{
                    "Ovr( <Value> )"}) }
            },
            { "DynOvr", new List<IFTLCommandParameter>{ new FTLCommandParameter("Value", "REAL", "Can set a value directly in the program. At the beginning the value is 100%.", new List<string>{
                    "DynOvr( <Value> )"}) }
            },
            { "SetInfo", new List<IFTLCommandParameter>{ new FTLCommandParameter("Text", "STRING", "Sets an information message in the main run. The two optional parameters can be used in the message with %1 and %2.", new List<string>{
                    "SetInfo( <Text>, <Param1>, <Param2> )"}),
                    new FTLCommandParameter("Param1", "STRING", "", new List<string>{}),
                    new FTLCommandParameter("Param2", "STRING", "", new List<string>{}) }
            },
            { "SetWarning", new List<IFTLCommandParameter> { new FTLCommandParameter("Text", "STRING", "Sets a warning message in the main run. The two optional parameters can be used in the message with %1 and %2.", new List<string>{
                    "SetWarning( <Text>, <Param1>, <Param2> )"}),
                    new FTLCommandParameter("Param1", "STRING", "", new List<string>{}),
                    new FTLCommandParameter("Param2", "STRING", "", new List<string>{}) }
            },
            { "SetError", new List<IFTLCommandParameter> { new FTLCommandParameter("Text", "STRING", "Sets an error message in the main run. The two optional parameters can be used in the message with %1 and %2.", new List<string>{
                    "SetError( <Text>, <Param1>, <Param2> )"}),
                    new FTLCommandParameter("Param1", "STRING", "", new List<string>{}),
                    new FTLCommandParameter("Param2", "STRING", "", new List<string>{}) }
            },
            { "WaitTime", new List<IFTLCommandParameter> { new FTLCommandParameter("timeMS", "DINT", "The WAIT instruction with time specification allows you to program a wait time. This wait time influences the movement behavior. It forces a stop of the block preprocessing, which leads to a stop of the movement. After the previous instruction has been executed, the wait time starts running. After this time has elapsed, the program will continue.", new List<string>{
                    "WaitTime( <timeMS>:DINT )"})}
            },
            { "WaitOnPath", new List<IFTLCommandParameter> { new FTLCommandParameter("timeMS", "DINT", "", new List<string>{
                    "// Force a stop on the path",
                    "WaitOnPath(0)",
                    "...",
                    "// Wait for a time on the path and toggle an output after completion",
                    "WaitOnPath(100) DO xOut := NOT xOut" }) }
            },
            { "SetRefSys", new List<IFTLCommandParameter> { new FTLCommandParameter("", "", "With SetRefSys the active coordinate system is selected. The type of the reference system determines whether the change is static or dynamic.", new List<string>{
                    "// Same as SetRefSys",
                    "FUNCTION EXTERN SetRefSys3P",
                    "VAR_IN_OUT",
                    "  refSys : REFSYS",
                    "END_VAR",
                    "END_FUNCTION" }) }
            },
            { "SetRefSysWorld", new List<IFTLCommandParameter>{ new FTLCommandParameter("", "", "With SetRefSysWorld the world coordinate system is selected as reference system. The call is identical to SetRefSys(world).", new List<string>{
                    "FUNCTION EXTERN SetRefSysWorld",
                    "END_FUNCTION" }) }
            },
            { "SetRefSys3P", new List<IFTLCommandParameter> { new FTLCommandParameter("", "", "With SetRefSys the active coordinate system is selected. The type of the reference system determines whether the change is static or dynamic.", new List<string>{
                    "// Same as SetRefSys",
                    "FUNCTION EXTERN SetRefSys3P",
                    "VAR_IN_OUT",
                    "  refSys : REFSYS",
                    "END_VAR",
                    "END_FUNCTION" }) }
            },
            { "RefAxis", new List<IFTLCommandParameter> { new FTLCommandParameter("axis", "AXIS", "The RefAxis instruction allows synchronous referencing of single axes. The parameters \"refData\" and \"timeout\" are optional. The forward run is stopped and synchronized with the main run. Only after successful referencing is the process continued. If an error occurs (e.g. timeout), this is displayed in the message system.", new List<string>{
                    "RefAxis(A3, , 1000)" }),
                    new FTLCommandParameter("refData", "REFDATA (optional)", "", new List<string>{}),
                    new FTLCommandParameter("timeout", "REAL (optional)", "", new List<string>{}) }
            },
            { "RefAxisAsync", new List<IFTLCommandParameter> { new FTLCommandParameter("axis", "AXIS", "The RefAxisAsync statement allows asynchronous referencing of single axes. The parameters \"refData\" and \"timeout\" are optional. Forward motion is paused as long as motion commands are active. Referencing is then started. If an error occurs (e.g. timeout), this is displayed in the message system.", new List<string>{
                    "RefAxisAsync(A1)"}),
                    new FTLCommandParameter("refData", "REFDATA (optional)", "", new List<string>{}),
                    new FTLCommandParameter("timeout", "REAL (optional)", "", new List<string>{}) }
            },
            { "WaitRefFinished", new List<IFTLCommandParameter>{ new FTLCommandParameter("", "", "Wait until all asynchronously started reference runs are completed. If an error occurs during homing, this is reported in the message system. The function returns whether referencing was active (TRUE) or not (FALSE) when the function was called.", new List<string>{
                    "FUNCTION EXTERN WaitRefFinished : BOOL",
                    "END_FUNCTION",
                    "...",
                    "xRefStarted := WaitRefFinished()" }) }
            },
            { "IsAxisReferenced", new List<IFTLCommandParameter>{ new FTLCommandParameter("", "", "", new List<string>{}) } }
        };

        /// <summary>
        /// All FTL keywords.
        /// </summary>
        public static readonly HashSet<string> KEYWORDS = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "AND",
            "ARRAY",
            "CALL",
            "CLASS",
            "CONST",
            "CONTINUE",
            "DO",
            "ELSE",
            "ELSIF",
            "END_CLASS",
            "END_FUNCTION",
            "END_FUNCTION_BLOCK",
            "END_IF",
            "END_LOOP",
            "END_METHOD",
            "END_PROGRAM",
            "END_STRUCT",
            "END_TYPE",
            "END_VAR",
            "END_WHILE",
            "EXIT",
            "EXTENDS",
            "EXTERN",
            "FALSE",
            "FUNCTION",
            "FUNCTION_BLOCK",
            "GOTO",
            "HIGH",
            "IF",
            "INTERNAL",
            "IS_MAPPED",
            "KILL",
            "LABEL",
            "LOOP",
            "LOW",
            "MAP",
            "METHOD",
            "NOT",
            "OF",
            "OR",
            "PRIVATE",
            "PROGRAM",
            "PROTECTED",
            "PUBLIC",
            "READONLY",
            "RETURN",
            "RUN",
            "STR",
            "STRUCT",
            "THEN",
            "TRUE",
            "TYPE",
            "VAR",
            "VAR_EXTERNAL",
            "VAR_GLOBAL",
            "VAR_IN_OUT",
            "VAR_INPUT",
            "VAR_OUTPUT",
            "WAIT",
            "WHILE",
            "XOR",
            "HOMINGMETHOD",
            "OFFSET",
            "SAVEOFFSETTOENCODER",
            "VELSWITCH",
            "VELZERO",
            "MOD",
            "SIN",
            "ASIN",
            "COS",
            "ACOS",
            "TAN",
            "ATAN",
            "ATAN2",
            "LN",
            "EXP",
            "ABS",
            "SQRT",
            "SHR",
            "SHL",
            "ROR",
            "ROL",
            "CheckBit",
            "SetBit",
            "RestBit",
            "MAPTO",
            "IS_MAPPED"
        };

        /// <summary>
        /// Chars that stop the line parser and are considered operators.
        /// </summary>
        public static readonly string OPERATORS = "#:.=><+&-*/()[]";

        /// <summary>
        /// Built-in data types
        /// </summary>
        public static readonly HashSet<string> BUILTIN_TYPES = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "BOOL",
            "DINT",
            "REAL",
            "STRING"
        };


        /// <summary>
        /// Robot data type names that MarkTokens colors as KNOWN_TYPE; KEYWORDS and BUILTIN_TYPES
        /// are checked first and win for a word found in them as well. InitStaticIntelliSenseItems
        /// also offers each name here as a completion item with no icon.
        /// </summary>
        public static readonly HashSet<string> KNOWN_TYPES = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "POSITION",
            "CARTPOS",
            "AXISPOS",
            "DYNAMICTYPE",
            "WRISTMODE",
            "ELBOWMODE",
            "SHOULDERMODE",
            "REFDATA",
            "REFSYS",
            "CARTRS",
            "WORLDRS",
            "REFSYSDATA",
            "REFSYS3P",
            "CARTREFSYSVAR",
            "FRAMEITF",
            "READACTUALPOS",
        };

        /// <summary>
        /// Key of the program object being edited; GetProgramFTLVariables reads that object's
        /// variables and GetProjectFTLVariables uses its parent object to find the project.
        /// </summary>
        private Guid _parentProgramEditorGuid;
        /// <summary>
        /// Captured once from the primary project when the marker is built; if no primary project
        /// exists at that moment it keeps its default of zero, and every later object lookup uses
        /// that value.
        /// </summary>
        private readonly int _projectHandle;
        /// <summary>
        /// Shared result buffer: GetMatchingIntelliSenseItemsSorted clears and refills it on each
        /// call, so it holds only the matches of the latest request; callers receive a separate
        /// array built from it.
        /// </summary>
        private readonly Dictionary<string, IntelliSenseItem> _intelliSenseItems;
        /// <summary>
        /// Keywords, known types, built-in types and commands, built once in the constructor and
        /// filtered by prefix on each completion request.
        /// </summary>
        private readonly Dictionary<string, IntelliSenseItem> _staticIntelliSenseItems;
        /// <summary>
        /// Extracts variable names from declaration text for all three variable sources.
        /// </summary>
        private readonly IFTLTokenParser _ftlTokenParser;

        /// <summary>
        /// Parent program editor guid of the currently active editor.
        /// </summary>
        public Guid ParentProgramEditorGuid
        {
            get => _parentProgramEditorGuid;
            set
            {
                // Assigning the same value is skipped; setting it has no other effect, and the new
                // key is simply read by the next variable lookup.
                if (_parentProgramEditorGuid == value) return;
                _parentProgramEditorGuid = value;
            }
        }

        /// <summary>
        /// Constructor for TokenMarker for FTL Program
        /// </summary>
        public FTLTokenMarker()
        {
            // Any failure while reading the project or building the static items is reported as a
            // warning instead of escaping the constructor; fields that would have been assigned
            // after the failing step stay null.
            try
            {
                // The null-conditional chain tolerates a missing engine or project list; without a
                // primary project the handle stays zero.
                if (APEnvironment.Engine?.Projects?.PrimaryProject != null)
                {
                    _projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                }

                _intelliSenseItems = new Dictionary<string, IntelliSenseItem>();
                // The four static sets go into one dictionary with the default case-sensitive
                // comparer, so they must not share a name: a duplicate key makes Add throw and
                // ends up in the catch below.
                _staticIntelliSenseItems = InitStaticIntelliSenseItems();
                _ftlTokenParser = new FTLTokenParser();
            }
            catch (Exception ex)
            {
                APEnvironment.Engine?.MessageService.Warning(Resources.Resources.Error_CouldNotInitFTLTokenMarker_Message + "\n\n" + ex.Message);
            }
        }

        /// <summary>
        /// Characters that do not separate words.
        /// </summary>
        public string NoWordSep => "_#%";

        /// <summary>
        /// Additional characters that break words (none).
        /// </summary>
        public string WordBreakChars => "";

        /// <summary>
        /// Allows to handle a key-down operation for the syntax editor.
        /// </summary>
        /// <param name="syned">Syntax editor on which to operate.</param>
        /// <param name="e">KeyEventArgs provided by the event.</param>
        /// <returns>True, if you change text in the syned-buffer.</returns>
        public bool AfterKeyDown(SynEdControl syned, KeyEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// If you edit buffer within here, this operation is NOT undoable.
        /// </summary>
        /// <param name="syned">Syntax editor on which to operate.</param>
        /// <param name="ch">Character of the user input.</param>
        /// <returns>True, if you change text in the syned-buffer.</returns>
        public bool AfterUserInput(SynEdControl syned, char ch)
        {
            // Runs after the typed character is already in the buffer. A null editor is rejected
            // up front; any later failure is absorbed by the outer catch, which returns false.
            if (syned == null) throw new ArgumentNullException(nameof(syned));

            try
            {
                // Without an open completion window no character is handled.
                if (syned.IntelliSense == null)
                {
                    return false;
                }

                // Word directly before the caret, or an empty string when that token is not
                // identifier-like; the '.' case uses it as the list filter.
                var text = FindPreSelection(syned, syned.CaretPosition, out _);

                switch (ch)
                {
                    // An opening parenthesis reads the word at the list's start position, closes
                    // the list, removes that many characters from the control text starting at the
                    // caret and then moves the caret one place right; true reports the change,
                    // while any exception on the way returns false.
                    case '(':
                        try
                        {
                            var token = syned.GetToken(syned.IntelliSensePosition);
                            var line = syned.Buffer.FindLineByOffset(syned.IntelliSensePosition);
                            var scannedText = GetTokenText(syned, line, token);
                            syned.CloseIntelliSense(false);
                            ((Control)syned).Text = ((Control)syned).Text.Remove(syned.CaretPosition, scannedText.Length);

                            syned.CaretPosition = syned.CaretPosition + 1;
                        }
                        catch
                        {
                            return false;
                        }
                        return true;

                    case ',':
                        // Do not do anything when called with a comma
                        return true;

                    // A dot refills the list with the items whose names start with the word before
                    // the caret; since StartsWith with an empty string is true, an empty word
                    // lists every static item and variable.
                    case '.':
                        {
                            var matchingItems = GetMatchingIntelliSenseItemsSorted(text);
                            if (matchingItems == null)
                            {
                                return false;
                            }

                            syned.OpenIntelliSense(syned.CaretPosition, matchingItems);

                            // The window may not have opened; SetSelection is skipped then, and
                            // also for an empty word since there is nothing to preselect.
                            if (syned.IntelliSense != null &&
                                text != string.Empty)
                            {
                                syned.IntelliSense.SetSelection(text, false);
                            }
                            break;
                        }
                    default:
                        // close intellisense
                        if (syned.IntelliSense != null && syned.IntelliSensePosition >= 0)
                        {
                            // The text typed since the list opened runs from IntelliSensePosition
                            // to the caret. Once it holds anything other than letters, digits and
                            // '_', the word has ended, so the list is closed and the method
                            // returns; typing a space after "Ovl" closes it, for example.
                            Selection sel = new RangeSelection(syned.IntelliSensePosition, syned.CaretPosition);
                            string sele;
                            try
                            {
                                // If reading that range throws ArgumentOutOfRangeException, the
                                // list is left open and unchanged.
                                sele = syned.GetSelectedText(sel);
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                                break;
                            }

                            foreach (var letter in sele)
                            {
                                if (!char.IsLetterOrDigit(letter) && letter != '_')
                                {
                                    syned.CloseIntelliSense(true);
                                    return false;
                                }
                            }

                            // While the text is still a word, the preselection is recomputed from
                            // the list's start position, so the highlighted entry follows the
                            // growing prefix, e.g. from "Ovl" to "OvlV".
                            if (syned.GetToken(syned.IntelliSensePosition) != null)
                            {
                                string sePreSel = FindPreSelection(syned, syned.IntelliSensePosition, out var intellisensePosition);
                                syned.IntelliSense.SetSelection(sePreSel, false);
                            }
                        }
                        else if (syned.IntelliSense == null)
                        {
                            // open intellisense
                            if (char.IsLetter(ch) || ch == '_' || (char.IsDigit(ch) && !string.IsNullOrEmpty(text)))
                            {
                                var intellisensePosition = 0;
                                text = FindPreSelection(syned, syned.CaretPosition - 1, out intellisensePosition);

                                var matchingItems = GetMatchingIntelliSenseItemsSorted(text);
                                if (matchingItems == null || matchingItems.Length == 0) return false;

                                syned.OpenIntelliSense(syned.CaretPosition - 1, matchingItems);

                                if (syned.IntelliSense != null && !text.Equals(string.Empty))
                                {
                                    syned.IntelliSense.SetSelection(text, false);
                                }
                            }
                        }
                        break;
                }
            }
            catch { }
            // Every path that did not return above reports the buffer as unchanged.
            return false;
        }

        private static int? GetTokenOffsetInLine(SynEdControl syned)
        {
            if (syned == null) throw new ArgumentNullException(nameof(syned));

            int? tokenOffsetInLine = 0;

            try
            {
                var line = syned.Buffer.FindLineByOffset(syned.CaretPosition);
                var token = syned.GetToken(line, 0);

                tokenOffsetInLine = token?.Length - 1 >= 1 ? token?.Length - 1 : 0;
            }
            catch
            {
                // ignored
            }

            return tokenOffsetInLine;
        }

        /// <summary>
        /// Returns an empty string because no autoindent is implemented.
        /// </summary>
        public string AutoIndent(SynEdControl control, int nLine)
        {
            return string.Empty;
        }

        /// <summary>
        /// If you edit the buffer in here, this operation is undoable.
        /// </summary>
        /// <param name="control">Syntax editor on which to operate.</param>
        /// <param name="ch">Char of the keyboard action in the editor.</param>
        /// <returns>True, if you change text in the syned-buffer.</returns>
        public bool BeforeUserInput(SynEdControl control, char ch)
        {
            return false;
        }

        /// <summary>
        /// Searches the bracket or block token that matches the token at the given position.
        /// </summary>
        /// <param name="control">The source control.</param>
        /// <param name="line">Line of the token.</param>
        /// <param name="lineOffset">Line offset of the token.</param>
        /// <param name="cancelIfTooSlow">a flag that indicates that the search has to be stopped after 0.25s</param>
        /// <param name="bracketOffset">out: This value is set to the offset of the found token.</param>
        /// <param name="bracketLength">out: This value is set to the length of the found token.</param>
        public void FindMatchingBracket(SynEdControl control, int line, int lineOffset, bool cancelIfTooSlow, out int bracketOffset, out int bracketLength)
        {
            // Outputs stay -1 unless a match is found: a missing start token, a token that takes
            // no part in pairing, reaching the buffer's edge, the time limit or any exception all
            // leave them at -1.
            if (control == null) throw new ArgumentNullException(nameof(control));

            bracketOffset = -1;
            bracketLength = -1;

            try
            {
                Token startToken = control.GetToken(line, lineOffset);
                if (startToken == null)
                    return;

                // Token offsets are relative to their line, so the buffer offset is the line start
                // plus the token offset; the token kind together with that text selects the
                // bracket node.
                int bracketStartOffset = control.Buffer.GetLineStartOffset(line) + startToken.Offset;
                string tokenText = control.Buffer.GetText(bracketStartOffset, startToken.Length);

                // A null node means the token takes no part in pairing, which ends the search.
                BracketNode pivotBracket = BracketNode.Get(startToken.Id, tokenText);

                if (pivotBracket == null)
                    return;

                // A block node with forward nodes is searched forward through the following
                // tokens; any other node with backward nodes is searched backward; a node with
                // neither gets no match.
                if (pivotBracket.ForwardNodes != null &&
                    pivotBracket.ForwardNodes.Length > 0 &&
                    pivotBracket.IsBlock)
                {
                    int blockDepth = 0;
                    // Start time for the optional limit: TimeSpan.TicksPerSecond is 10,000,000, so
                    // the search gives up once more than 2,500,000 ticks of DateTime.Now have
                    // passed, and only when cancelIfTooSlow is set.
                    long to = DateTime.Now.Ticks;

                    // GetNextToken moves line along with the token, so the line start read below
                    // always belongs to the current token's line.
                    Token token = GetNextToken(control, startToken, ref line, true);
                    while (true)
                    {
                        if (token == null)
                            return;

                        // If the search has to be stopped check the current time.
                        if (cancelIfTooSlow && DateTime.Now.Ticks - to > 0.25 * TimeSpan.TicksPerSecond)
                            return;

                        bracketStartOffset = control.Buffer.GetLineStartOffset(line) + token.Offset;
                        tokenText = control.Buffer.GetText(bracketStartOffset, token.Length);

                        BracketNode newBracket = BracketNode.Get(token.Id, tokenText);

                        if (newBracket != null)
                        {
                            // A forward node found at depth 0 is the match; Array.IndexOf compares
                            // the candidate with each forward node through Equals, and nodes
                            // inside nested blocks are passed over until blockDepth is back at 0.
                            if (blockDepth == 0 && Array.IndexOf(pivotBracket.ForwardNodes, newBracket) >= 0)
                                break;

                            // next part look for opening/closing blocks like if/end_if
                            // only increment / decrement depth for blocks with no forward and backward
                            // so if we encounter if: depth++
                            // if we encounter end_if: depth--
                            if (newBracket.IsBlock &&
                                (newBracket.ForwardNodes == null || newBracket.ForwardNodes.Length == 0))
                                blockDepth++;
                            else if (newBracket.IsBlock &&
                                (newBracket.BackwardNodes == null || newBracket.BackwardNodes.Length == 0))
                                blockDepth--;
                        }
                        token = GetNextToken(control, token, ref line, true);
                    }
                    // After the break, bracketStartOffset and token still describe the matched
                    // token, which gives the buffer offset and length handed back to the caller.
                    bracketOffset = bracketStartOffset;
                    bracketLength = token.Length;
                }
                else if (pivotBracket.BackwardNodes != null && pivotBracket.BackwardNodes.Length > 0)
                {
                    int blockDepth = 0;
                    long to = DateTime.Now.Ticks;

                    // The backward search mirrors the forward one, starting with the token before
                    // the pivot and using the same time limit.
                    Token token = GetNextToken(control, startToken, ref line, false);
                    while (true)
                    {
                        if (token == null)
                            return;

                        // If the search has to be stopped check the current time.
                        if (cancelIfTooSlow && DateTime.Now.Ticks - to > 0.25 * TimeSpan.TicksPerSecond)
                            return;

                        bracketStartOffset = control.Buffer.GetLineStartOffset(line) + token.Offset;
                        tokenText = control.Buffer.GetText(bracketStartOffset, token.Length);

                        BracketNode newBraket = BracketNode.Get(token.Id, tokenText);

                        if (newBraket != null)
                        {
                            // A backward candidate matches only when it is one of the pivot's
                            // backward nodes and has no backward nodes itself, so a candidate that
                            // points further back is passed over and the search keeps going.
                            if (blockDepth == 0 &&
                                Array.IndexOf(pivotBracket.BackwardNodes, newBraket) >= 0 &&
                                (newBraket.BackwardNodes == null || newBraket.BackwardNodes.Length == 0))
                                break;
                            // next part look for opening/closing blocks like if/end_if
                            // only increment / decrement depth for blocks with no forward and backward
                            // so if we encounter if: depth++
                            // if we encounter end_if: depth--
                            if (newBraket.IsBlock &&
                                pivotBracket.IsBlock &&
                                (newBraket.ForwardNodes == null ||
                                1 > newBraket.ForwardNodes.Length))
                                blockDepth++;
                            else if (newBraket.IsBlock &&
                                pivotBracket.IsBlock &&
                                (newBraket.BackwardNodes == null ||
                                 newBraket.BackwardNodes.Length == 0))
                                blockDepth--;
                        }

                        token = GetNextToken(control, token, ref line, false);
                    }
                    bracketOffset = bracketStartOffset;
                    bracketLength = token.Length;
                }
            }
            catch { }
        }

        /// <summary>
        /// Steps one token forward or backward, crossing line boundaries, and updates nLine by
        /// reference to the line of the returned token. Null means the start or end of the buffer
        /// was reached or a call threw, and callers treat it as the end of their search.
        /// </summary>
        private Token GetNextToken(SynEdControl control, Token token, ref int nLine, bool bForward)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));

            try
            {
                if (bForward)
                {
                    // If there is a next token, return it
                    if (token.Next != null)
                        return token.Next;
                    // Lines on which GetToken returns null are skipped until a token is found or
                    // the last line has been passed.
                    while (++nLine < control.Buffer.LineCount)
                    {
                        // Otherwise look for the first token on the following line/lines
                        Token firstToken = control.GetToken(nLine, 0);
                        if (firstToken != null)
                            return firstToken;
                    }
                    return null;
                }

                // If there is a previous token, return it
                if (token.Prev != null)
                    return token.Prev;
                // otherwise look for the last token on the previous line/lines
                while (--nLine >= 0)
                {
                    // The last column queried is max(0, length - 1): a line of length 7 is queried
                    // at column 6, and an empty line at column 0.
                    int index = Math.Max(0, control.Buffer.GetLineLength(nLine) - 1);
                    Token lastToken = control.GetToken(nLine, index);
                    if (lastToken != null)
                        return lastToken;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Delivers the first token at or before the caret position on the same line and the length of the preselection.
        /// e.g. to select the full name of an identifier if you only typed the first characters with _3S.ElreVia.Controls.Controls.SynEdControl.IntelliSense
        /// </summary>
        /// <param name="syned">Syntax editor on which to operate</param>
        /// <param name="position">Buffer offset where to find the token</param>
        /// <param name="tokenLine">out: Line number of the token found</param>
        /// <returns>First token at or before the caret position on the same line.</returns>
        public Token FindPreSelectionToken(SynEdControl syned, int position, out int tokenLine)
        {
            if (syned == null) throw new ArgumentNullException(nameof(syned));

            tokenLine = 0;

            try
            {
                // Both the token at the position and the one just before it are read; at position
                // 0 there is no earlier character to look at.
                Token token = syned.GetToken(position);
                Token prevToken = position == 0 ? null : syned.GetToken(position - 1);

                tokenLine = syned.Buffer.FindLineByOffset(position);

                // The token ending before the position wins, so with the caret after "Ovl" in "x
                // := Ovl" that word is used; the token at the position replaces it when there is
                // no earlier token, or when it is identifier-like and the earlier one is not, as
                // with the caret on the first letter of a word right after a space.
                if (prevToken == null || (token != null && IsIntellisenseToken(syned, token, tokenLine) && !IsIntellisenseToken(syned, prevToken, tokenLine)))
                {
                    prevToken = token;
                }

                // Only identifier-like tokens are returned; anything else, including a failure
                // inside the editor calls, gives null.
                if (prevToken != null && IsIntellisenseToken(syned, prevToken, tokenLine))
                {
                    return prevToken;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// AutoIndent is not implemented and always returns 0.
        /// </summary>
        /// <param name="control">Syntax editor on which to operate.</param>
        /// <param name="nLine">Line number you want the indent for.</param>
        /// <returns>Returns 0 because nothing else is implemented.</returns>
        public int GetIndentForLine(SynEdControl control, int nLine)
        {
            return 0;
        }

        /// <summary>
        /// Is called up when a text line is to be output and divides it into Tokens with a Handler.
        /// </summary>
        /// <param name="prevContext">
        /// Object specifying the context on entry to this method. Usually this represents the markup language's operating context
        /// at the end of the previously-marked line which will be retained between listing lines. It is the responsibility of this 
        /// TokenMarker to cast this to a more meaningful type.
        /// </param>
        /// <param name="currentContext">
        /// Unused object specifying the initial context for the line. Usually used for lines which need no operating
        /// contexts to be retained between display updates (so as to minimize the complexity of the TokenMarker).
        /// It is the responsibility of this TokenMarker to cast it to a more meaningful type. 
        /// </param>
        /// <param name="tokenHandler">Reference to the object that will handle the individual tokens as they are marked.</param>
        /// <param name="nLine">Line number of the text passed to context.</param>
        /// <param name="stLine">Text of the line being Tokenized and handed to tokenHandler.</param>
        /// <param name="graphics">Graphics object for the device being rendered upon.</param>
        /// <param name="bNextLineRequested">True if another call to MarkTokens is needed to completely Tokenize the text.</param>
        /// <returns>Returns an updated copy of prevContext.</returns>
        public object MarkTokens(object prevContext, object currentContext, ITokenHandler tokenHandler, int nLine, string stLine, Graphics graphics, out bool bNextLineRequested)
        {
            // Each line is lexed on its own: prevContext is never read, no further line is
            // requested and the result is null, so every construct, strings included, ends with
            // its line.
            bNextLineRequested = false;
            try
            {
                var currentChar = '\n' /* \n as default. */;
                var currentColumn = 0;

                // Each pass reads the character at currentColumn, moves past it and emits exactly
                // one token starting at tokenStartPos; the branches below can only move
                // currentColumn further.
                while (currentColumn < stLine.Length)
                {
                    currentChar = stLine[currentColumn];
                    var tokenStartPos = currentColumn++;

                    // ##### lex whitespaces #####
                    if (currentChar == ' ')
                    {
                        // Consecutive spaces form one whitespace token, while each tab is a
                        // one-character token of its own.
                        while (currentColumn < stLine.Length)
                        {
                            if (stLine[currentColumn] != ' ')
                                break;
                            currentColumn++;
                        }

                        tokenHandler.HandleToken(WHITESPACE, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                        continue;
                    }

                    if (currentChar == '\t')
                    {
                        tokenHandler.HandleToken(WHITESPACE, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                        continue;
                    }

                    // ##### identifier, keyword, know data type, builtin data type, FTL command, ... #####
                    if ((currentChar >= 'A' && currentChar <= 'Z') || (currentChar >= 'a' && currentChar <= 'z') || currentChar == '_')
                    {
                        // A word starts with an ASCII letter or '_' and continues with letters,
                        // digits and '_'. Because currentChar holds the previous character, a
                        // second '_' directly after '_' ends the word: "a__b" gives "a_" and then
                        // "_b".
                        while (currentColumn < stLine.Length)
                        {
                            var ch = stLine[currentColumn];
                            if ((ch < 'A' || ch > 'Z') &&
                                (ch < 'a' || ch > 'z') &&
                                (ch < '0' || ch > '9') &&
                                ch != '_' ||
                                currentChar == '_' && ch == '_')
                                break;
                            currentChar = ch;
                            currentColumn++;
                        }

                        // A word made of a single '_', which is what the first '_' of "__"
                        // becomes, is marked INVALID.
                        if (currentChar == '_' && currentColumn - tokenStartPos == 1)
                        {
                            tokenHandler.HandleToken(INVALID, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                            continue;
                        }

                        var text = stLine.Substring(tokenStartPos, currentColumn - tokenStartPos);

                        byte token;

                        // Lookups ignore case and run in this order, so a word in more than one
                        // set gets the first matching kind; anything else is a plain identifier,
                        // e.g. "lin" is an FTL_COMMAND and "myPos" an IDENTIFIER.
                        if (KEYWORDS.Contains(text))
                            token = KEYWORD;
                        else if (BUILTIN_TYPES.Contains(text))
                            token = BUILTIN_TYPE;
                        else if (KNOWN_TYPES.Contains(text))
                            token = KNOWN_TYPE;
                        else if (FTL_COMMANDS.Contains(text))
                            token = FTL_COMMAND;
                        else
                            token = IDENTIFIER;

                        tokenHandler.HandleToken(token, tokenStartPos, currentColumn - tokenStartPos, graphics, null);

                        continue;
                    }

                    // ##### comment #####
                    if (currentChar == '/' && currentColumn < stLine.Length)
                    {
                        if (stLine[currentColumn] == '/')
                        {
                            currentColumn = stLine.Length;
                            tokenHandler.HandleToken(COMMENT, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                        }
                        else
                        {
                            tokenHandler.HandleToken(OPERATOR, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                        }
                        continue;
                    }

                    // ##### disabled code #####
                    if (currentChar == '#' && currentColumn < stLine.Length)
                    {
                        if (stLine[currentColumn] == '#')
                        {
                            // The substring is everything before "##", so "  ## old code" disables
                            // the whole remainder, while "x ## y" yields a one-character '#'
                            // operator and the second '#' is lexed as another operator on the next
                            // pass; a '#' at the line end falls through to OPERATORS.
                            if (tokenStartPos == 0 || string.IsNullOrWhiteSpace(stLine.Substring(0, currentColumn - 1)))
                            {
                                currentColumn = stLine.Length;
                                tokenHandler.HandleToken(DISABLED, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                                continue;
                            }
                        }

                        tokenHandler.HandleToken(OPERATOR, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                        continue;
                    }

                    // ##### string #####
                    if (currentChar == '"' || currentChar == '\'')
                    {
                        // The literal runs to the next quote of the same kind, with no escape
                        // handling, or to the line end if there is none. IndexOf starts after the
                        // opening quote, so any hit is at least 1 and the > 0 test means found;
                        // for 'a"b' the single-quoted literal covers all five characters.
                        var stringCloseIndex = -1;
                        if (currentChar == '"')
                        {
                            stringCloseIndex = stLine.IndexOf('"', currentColumn);
                        }
                        else
                        {
                            stringCloseIndex = stLine.IndexOf('\'', currentColumn);
                        }

                        if (stringCloseIndex > 0)
                        {
                            currentColumn = stringCloseIndex + 1;
                        }
                        else
                        {
                            currentColumn = stLine.Length;
                        }

                        tokenHandler.HandleToken(STRING, tokenStartPos, currentColumn - tokenStartPos, graphics, null);

                        continue;
                    }

                    // ##### digit #####
                    if (currentChar >= '0' && currentChar <= '9')
                    {
                        // LexNumber leaves currentColumn just past the last character that belongs
                        // to the number.
                        LexNumber(currentChar, ref currentColumn, stLine);
                        var numberText = stLine.Substring(tokenStartPos, currentColumn - tokenStartPos);
                        // A number is REAL if it holds '.', 'E' or 'e' and no '#'; the '#' test
                        // keeps based literals such as 16#E0 as INTEGER, while 2.5 and 1E5 are
                        // REAL.
                        var numberToken = numberText.IndexOf('#') < 0 && numberText.IndexOfAny(new[] { '.', 'E', 'e' }) >= 0 ? REAL : INTEGER;
                        tokenHandler.HandleToken(numberToken, tokenStartPos, currentColumn - tokenStartPos, graphics, null);

                        continue;
                    }

                    // ##### operators #####
                    if (OPERATORS.Contains(currentChar))
                    {
                        // Each operator character is a token of its own; a character claimed by
                        // neither this nor any earlier branch, such as a non-ASCII letter, falls
                        // through to a one-character INVALID token.
                        tokenHandler.HandleToken(OPERATOR, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                        continue;
                    }

                    // ##### invalid #####
                    tokenHandler.HandleToken(INVALID, tokenStartPos, currentColumn - tokenStartPos, graphics, null);
                }

                // A zero-length END token at the line length closes the line for the handler.
                tokenHandler.HandleToken(Token.END, stLine.Length, 0, graphics, null);
            }
            catch (Exception ex)
            {
                APEnvironment.Engine?.MessageService?.Warning(Resources.Resources.Error_FailedToSetToolKinematic_Message + "\n\n" + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// No quick tips are offered: starting does nothing, and QueryContinueQuickTip answers
        /// false without touching quickTipData or quickTipPosition.
        /// </summary>
        public void QueryStartQuickTip(SynEdControl syned, int position)
        {
        }

        public bool QueryContinueQuickTip(SynEdControl syned, int position, ref QuickTipData quickTipData, ref int quickTipPosition)
        {
            return false;
        }

        /// <summary>
        /// If you want the IntelliSense function in this editor, the
        /// tokens must be checked here according to the type.
        /// </summary>
        /// <param name="syned">Syntax editor on which to operate.</param>
        /// <param name="token">Token to be checked here.</param>
        /// <returns></returns>
        public bool ReplaceIntelliSenseToken(SynEdControl syned, Token token)
        {
            // Replacement is allowed only when the token's text consists of letters, digits and
            // '_', so an operator or string token answers false; because GetTokenText returns an
            // empty string on failure and other failures are caught, an unreadable token answers
            // true.
            if (syned == null) throw new ArgumentNullException(nameof(syned));

            try
            {
                var line = syned.Buffer.FindLineByOffset(syned.IntelliSensePosition);
                var text = GetTokenText(syned, line, token);

                foreach (var letter in text)
                {
                    if ((char.IsLetterOrDigit(letter) || letter == '_') == false) return false;
                }
            }
            catch
            {
                // ignored
            }

            return true;
        }

        /// <summary>
        /// Advances currentColumn past a number whose first digit the caller has already consumed.
        /// At the top of each pass currentChar is the character before currentColumn and la the one
        /// at it, so a rejecting branch steps currentColumn back by one to end the token before
        /// currentChar. The state moves from INT to FRAC on '.', 'E' or 'e', from FRAC to EXP on
        /// 'E' or 'e', and from INT to BASEX on '#'.
        /// </summary>
        private void LexNumber(char currentChar, ref int currentColumn, string stLine)
        {
            var state = NumberState.INT;
            // tokenLen holds the base: 10 by default, then 2 or 16 once a prefix has been
            // accepted.
            int tokenLen = 10;
            int ctpos = 0;
            // chs collects the characters consumed so far and ctpos is its next free slot; ctpos
            // is reset after a base prefix.
            var chs = new char[64];
            char la;

            while (currentColumn < stLine.Length)
            {
                la = (char)stLine[currentColumn];

                if (state == NumberState.INT)
                {
                    if (currentChar >= '0' && currentChar <= '9')
                    {

                    }
                    else if (currentChar == '_')
                    {
                        if (la < '0' || la > '9')
                        {
                            // '_' is accepted only as a separator between digits, so 1_000 goes on
                            // while "1_x" ends before the '_' as 1.
                            currentColumn -= 1;
                            return;
                        }
                    }
                    else if (currentChar == '#')
                    {
                        // Only the prefixes 2# and 16# are accepted, judged from the digits stored
                        // in chs; for 8#7 the token ends before '#' and is just 8.
                        state = NumberState.BASEX;
                        if (ctpos == 1 && chs[0] == '2')
                            tokenLen = 2;
                        else if (ctpos == 2 && chs[0] == '1' && chs[1] == '6')
                            tokenLen = 16;
                        else
                        {
                            currentColumn -= 1;
                            return;
                        }

                        ctpos = 0;

                        // The character after '#' must be a digit of the base, so "16#G" ends
                        // before '#' and yields 16.
                        if ((tokenLen == 16 && !IsHexDigit(la)) ||
                            (tokenLen == 2 && (la != '0' && la != '1')))
                        {
                            currentColumn -= 1;
                            return;
                        }
                    }
                    else if (currentChar == '.')
                    {
                        // A '.' starts a fraction when a digit follows, as in 3.14; before a
                        // second '.', as in the range 1..5, the number ends at the first dot
                        // through the break and the check after the loop; otherwise, as in 3.x, it
                        // ends before the dot.
                        state = NumberState.FRAC;
                        chs[ctpos] = '.';
                        ctpos++;
                        if (la >= '0' && la <= '9')
                        {

                        }
                        else if (la == '.')
                        {
                            state = NumberState.INT;
                            ctpos--;
                            currentColumn -= 1;
                            break;
                        }
                        else
                        {
                            currentColumn -= 1;
                            return;
                        }
                    }
                    else if (currentChar == 'E' || currentChar == 'e')
                    {
                        // For an exponent right after integer digits, as in 1E5, the state
                        // switches to FRAC and the same character is handled again there, where it
                        // moves on to EXP.
                        state = NumberState.FRAC;
                        continue;
                    }
                    else
                    {
                        currentColumn -= 1;
                        return;
                    }
                }
                else if (state == NumberState.BASEX)
                {
                    // In BASEX only digits of the chosen base, or a '_' followed by one, continue
                    // the literal; for 2#102 the token ends as 2#10.
                    if ((tokenLen != 16 || !IsHexDigit(currentChar)) && (tokenLen != 2 || currentChar != '0' && currentChar != '1'))
                    {
                        if (currentChar == '_')
                        {
                            if ((tokenLen != 16 || !IsHexDigit(la)) && (tokenLen != 2 || la != '0' && la != '1'))
                            {
                                currentColumn -= 1;
                                return;
                            }
                        }
                        else
                        {
                            currentColumn -= 1;
                            return;
                        }
                    }
                }
                else if (state == NumberState.FRAC)
                {
                    // Digits, and '_' followed by a digit, continue the fraction; any other
                    // character except an exponent letter ends it.
                    if (currentChar >= '0' && currentChar <= '9')
                    {

                    }
                    else if (currentChar == '_')
                    {
                        if (la < '0' || la > '9')
                        {
                            currentColumn -= 1;
                            return;
                        }
                    }
                    else if (currentChar == 'E' || currentChar == 'e')
                    {
                        state = NumberState.EXP;
                        chs[ctpos] = currentChar;
                        ctpos++;
                        if (la == '+' || la == '-')
                        {
                            chs[ctpos] = (char)la;
                            ctpos++;
                            currentColumn += 1;
                            if (currentColumn < stLine.Length)
                            {
                                currentChar = (char)stLine[currentColumn];
                                if (currentChar >= '0' && currentChar <= '9')
                                {

                                }
                                else
                                {
                                    currentColumn -= 1;
                                    return;
                                }
                            }
                            else
                            {
                                currentColumn -= 1;
                                return;
                            }
                        }
                    }
                    else
                    {
                        currentColumn -= 1;
                        return;
                    }
                }
                else if (state == NumberState.EXP)
                {
                    // Only digits, and '_' followed by a digit, continue the exponent.
                    if (currentChar >= '0' && currentChar <= '9')
                    {

                    }
                    else if (currentChar == '_')
                    {
                        if (la < '0' || la > '9')
                        {
                            currentColumn -= 1;
                            return;
                        }
                    }
                    else
                    {
                        currentColumn -= 1;
                        return;
                    }
                }


                        // Regular advance: the processed character is stored, the lookahead
                        // becomes the new currentChar and currentColumn moves one place on.
                        chs[ctpos] = currentChar;
                        currentChar = (char)la;
                        currentColumn += 1;
                        ctpos++;
            }

            // At the end of the line the last character has not been looked at yet: it belongs to the number only if it continues it.
            if (currentColumn >= stLine.Length)
            {
                // For "12" the loop stops with currentChar '2' at the line end, which is kept; for
                // "3." it stops on '.', so the token shrinks to "3".
                if (!IsNumberCharacter(currentChar, state, tokenLen))
                    currentColumn -= 1;
                return;
            }

            // This point is reached only through the break for "..", where the first dot has
            // already been given back, so the number stays in front of it: 1..5 yields 1 followed
            // by the dots.
            int digits = chs.Count(digit => digit != 0);
            if (digits > 1)
            {
                bool twoDots = false;
                if (currentColumn < stLine.Length)
                {
                    twoDots = currentChar == '.' && stLine[currentColumn] == '.';
                }
                if (!twoDots)
                    currentColumn -= 1;
            }
        }

        /// <summary>
        /// Phases of LexNumber: integer digits, digits after a 2# or 16# prefix, fraction digits
        /// and exponent digits.
        /// </summary>
        private enum NumberState
        {
            INT = 0,
            BASEX = 1,
            FRAC = 2,
            EXP = 3
        }

        /// <summary>
        /// Decides whether the last character of a line still belongs to the number: digits of the
        /// chosen base in BASEX, decimal digits in every other state.
        /// </summary>
        private bool IsNumberCharacter(char c, NumberState state, int tokenLen)
        {
            if (state == NumberState.BASEX)
                return tokenLen == 16 ? IsHexDigit(c) : c == '0' || c == '1';
            return c >= '0' && c <= '9';
        }

        private bool IsHexDigit(char c)
        {
            return c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f';
        }

        /// <summary>
        /// Opens the list for the word at the caret. It returns false when no item matches, or when
        /// a list is open while the caret is not on a word, in which case that list is closed;
        /// otherwise it returns true, also after an exception has been absorbed.
        /// </summary>
        public bool OpenIntellisenseOnUserInput(SynEdControl syned)
        {
            try
            {
                var text = FindPreSelection(syned, syned.CaretPosition, out var intellisensePosition);

                var matchingItems = GetMatchingIntelliSenseItemsSorted(text);
                if (matchingItems.Length == 0) return false;

                if (syned.IntelliSense != null && string.IsNullOrEmpty(text))
                {
                    try
                    {
                        syned.CloseIntelliSense(false);
                    }
                    catch { }
                    return false;
                }

                // Count the items whose name starts with the text (case-insensitive comparison).
                int matches = 0;
                // All that matters is whether exactly one item begins with the text, so counting
                // stops at two, and an empty text leaves the count at 0. This comparison is
                // ordinal and ignores case, unlike the culture-based prefix filter that built the
                // list.
                if (text.Length > 0)
                {
                    foreach (var item in matchingItems)
                    {
                        if (string.Compare(item.MainText, 0, text, 0, text.Length, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            matches++;
                            if (matches > 1)
                                break;
                        }
                    }
                }

                // The list is anchored at the start of the word FindPreSelection found, or at the
                // caret when there is no such word.
                syned.OpenIntelliSense(intellisensePosition, matchingItems);
                if (syned.IntelliSense != null && !text.Equals(string.Empty))
                {
                    syned.IntelliSense.SetSelection(text, false);
                }

                // With exactly one item whose MainText starts with the text, the list is closed
                // again right after it was opened.
                if (matches == 1)
                {
                    try
                    {
                        syned.CloseIntelliSense(false);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Returns the text of the identifier-like token before or at position and sets
        /// intellisensePosition to that token's start. Without such a token it returns an empty
        /// string, with intellisensePosition equal to position, or 0 if a failure happens before it
        /// is set.
        /// </summary>
        private string FindPreSelection(SynEdControl syned, int position, out int intellisensePosition)
        {
            intellisensePosition = 0;

            try
            {
                var preselectionToken = FindPreSelectionToken(syned, position, out var tokenLine);
                int screenLine = syned.FindScreenLineByOffset(position);

                intellisensePosition = position;

                if (preselectionToken != null && IsIntellisenseToken(syned, preselectionToken, tokenLine))
                {
                    // The start offset is the token's line-relative offset plus the start of the
                    // screen line that contains position.
                    intellisensePosition = preselectionToken.Offset + syned.GetScreenLineStartOffset(screenLine);

                    return GetTokenText(syned, tokenLine, preselectionToken);
                }
            }
            catch { }

            return string.Empty;
        }

        private bool IsIntellisenseToken(SynEdControl syned, Token token, int line)
        {
            try
            {
                // Identifiers and keywords qualify at once. A word already spelled out as a type
                // or command, such as Vel or REAL, does not, so FindPreSelection gives an empty
                // string for it.
                if (token.Id == IDENTIFIER)
                {
                    return true;
                }
                if (token.Id == KEYWORD)
                {
                    return true;
                }
                if (token.Id == OPERATOR)
                {
                    return string.Equals(GetTokenText(syned, line, token), "__SYSTEM", StringComparison.InvariantCultureIgnoreCase);
                }
                // The lexer emits a lone '_' as INVALID, so an INVALID token made only of letters
                // and '_' still counts as the start of a word.
                if (token.Id == INVALID)
                {
                    var text = GetTokenText(syned, line, token);

                    foreach (var letter in text)
                    {
                        if ((char.IsLetter(letter) || letter == '_') == false) return false;
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                // ignored
            }

            // Reaching here means reading the token threw, and such a token is treated as
            // identifier-like.
            return true;
        }

        /// <summary>
        /// Collects global variable names from the global variable object of each robot container,
        /// parsing its document text on every call. A name found in several containers is kept once
        /// with its first item, names that differ only in case are kept separately, and an
        /// exception ends the scan and returns what was gathered so far.
        /// </summary>
        private Dictionary<string, IntelliSenseItem> GetGlobalFTLVariables()
        {
            var intelliSenseItems = new Dictionary<string, IntelliSenseItem>();

            try
            {
                var rootItems = FTLHelper.GetAllFTLRobotContainerObjects(_projectHandle);
                if (rootItems == null) return intelliSenseItems;

                foreach (var rootItem in rootItems)
                {
                    var robotContainerItem = FTLHelper.GetFTLGlobalVariablesObject(_projectHandle, rootItem);
                    var ftlCode = robotContainerItem.Interface.TextDocument.Text;

                    foreach (var variable in _ftlTokenParser.GetParsedVariables(ftlCode))
                    {
                        if (!intelliSenseItems.ContainsKey(variable))
                        {
                            intelliSenseItems.Add(variable, new IntelliSenseItem(Common.FTL_GVL_ICON, variable, Common.FTL_GVL_TEXT, variable, ""));
                        }
                    }
                }
            }
            catch { }

            return intelliSenseItems;
        }

        /// <summary>
        /// Parses the variable declarations of the program object keyed by ParentProgramEditorGuid
        /// and turns each name into one item. An unknown key, an object of another type or an
        /// InvalidObjectGuidException yields no items; an invalid project handle also posts an
        /// error message.
        /// </summary>
        private Dictionary<string, IntelliSenseItem> GetProgramFTLVariables()
        {
            var intelliSenseItems = new Dictionary<string, IntelliSenseItem>();

            try
            {
                FTLProgram.FTLProgramObject ftlProgram = null;

                try
                {
                    // ExistsObject guards GetObjectToRead, and the as-cast leaves ftlProgram null
                    // when the object is not a program.
                    if (APEnvironment.ObjectMgr.ExistsObject(_projectHandle, ParentProgramEditorGuid))
                    {
                        ftlProgram = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, ParentProgramEditorGuid)?.Object as FTLProgram.FTLProgramObject;
                    }
                }
                catch (InvalidProjectHandleException)
                {
                    APEnvironment.Engine?.MessageService?.Error(Resources.Resources.Error_NoValidProjectHandle_Message + ": '" + _projectHandle + "' IRobotContainerObject");
                }
                catch (InvalidObjectGuidException)
                {
                }

                if (ftlProgram == null) return intelliSenseItems;

                foreach (var variable in _ftlTokenParser.GetParsedVariables(ftlProgram.Variables))
                {
                    if (!intelliSenseItems.ContainsKey(variable))
                    {
                        intelliSenseItems.Add(variable, new IntelliSenseItem(Common.FTL_VARIABLE_ICON, variable, Common.FTL_VARIABLE_TEXT, variable, ""));
                    }
                }
            }
            catch { }

            return intelliSenseItems;
        }

        /// <summary>
        /// Finds the project by name: the parent object of the edited program gives the name, the
        /// parent robot's project containers are searched for projects carrying exactly that name,
        /// and the variables of each such project are parsed into items.
        /// </summary>
        private Dictionary<string, IntelliSenseItem> GetProjectFTLVariables()
        {
            var intelliSenseItems = new Dictionary<string, IntelliSenseItem>();

            try
            {
                string parentProjectName = null;
                Guid parentProjectGuid = Guid.Empty;

                try
                {
                    if (APEnvironment.ObjectMgr.ExistsObject(_projectHandle, ParentProgramEditorGuid))
                    {
                        // The edited program's parent object supplies the key whose name is
                        // compared below.
                        parentProjectGuid = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, ParentProgramEditorGuid).ParentObjectGuid;
                    }

                    if (APEnvironment.ObjectMgr.ExistsObject(_projectHandle, parentProjectGuid))
                    {
                        parentProjectName = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, parentProjectGuid)?.Object?.MetaObject?.Name;
                    }
                }
                catch (InvalidProjectHandleException)
                {
                    APEnvironment.Engine?.MessageService?.Error(Resources.Resources.Error_NoValidProjectHandle_Message + ": '" + _projectHandle + "' IRobotContainerObject");
                }
                catch (InvalidObjectGuidException)
                {
                }
                catch (Exception)
                {
                    APEnvironment.Engine?.MessageService?.Error(string.Format(Resources.Resources.Error_FTL_InvalidProjectHandle, _projectHandle, nameof(ParentProgramEditorGuid), ParentProgramEditorGuid));
                }

                // Without a name the lookups above failed or found nothing, so there is nothing to
                // match projects against.
                if (parentProjectName == null) return intelliSenseItems;

                var parentRobot = ElreViaHelper.GetParentRobot(_projectHandle, parentProjectGuid);
                var programGroupItems = ElreViaHelper.GetFTLProjectContainerObjects(_projectHandle, parentRobot?.Name);

                if (programGroupItems == null) return intelliSenseItems;

                foreach (var projectGroup in programGroupItems)
                {
                    var ftlProjects = FTLHelper.GetFTLProjectObjects(_projectHandle, projectGroup);

                    // The == comparison is ordinal and case-sensitive; every project of that name
                    // in any of the robot's containers adds its variables.
                    foreach (var ftlProject in ftlProjects.Where(project => project?.MetaObject?.Name == parentProjectName))
                    {
                        var ftlVariableList = FTLHelper.GetFTLProjectVariablesObject(_projectHandle, ftlProject);

                        foreach (var variable in _ftlTokenParser.GetParsedVariables(ftlVariableList.Variables))
                        {
                            if (!intelliSenseItems.ContainsKey(variable))
                            {
                                intelliSenseItems.Add(variable, new IntelliSenseItem(Common.FTL_VARIABLE_ICON, variable, Common.FTL_VARIABLE_TEXT, variable, ""));
                            }
                        }
                    }
                }
            }
            catch { }

            return intelliSenseItems;
        }

        /// <summary>
        /// Gives a collection of IntelliSense items that match the input provided.
        /// The static items (keywords, types and commands) are searched first,
        /// then the global, project and program variables.
        /// </summary>
        /// <param name="text">input that has to be matched</param>
        /// <returns>array of intellisense items</returns>
        private IntelliSenseItem[] GetMatchingIntelliSenseItemsSorted(string text)
        {
            // An exception skips the remaining sources but keeps whatever was already added.
            try
            {
                // The shared buffer is emptied first so that results of an earlier request never
                // mix into this one.
                _intelliSenseItems.Clear();

                // Static IntelliSense items (FTL keywords, types, commands)
                _intelliSenseItems.AddRange(_staticIntelliSenseItems.Where(item => item.Key.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)));

                // Global variables
                _intelliSenseItems.AddRange(GetGlobalFTLVariables().Where(item => item.Key.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)));

                // Project variables
                _intelliSenseItems.AddRange(GetProjectFTLVariables().Where(item => item.Key.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)));

                // Program variables
                _intelliSenseItems.AddRange(GetProgramFTLVariables().Where(item => item.Key.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)));
            }
            catch {}

            // Items are ordered by key in descending order with the default comparer, so for text
            // "AT" ATAN2 comes before ATAN; the result is always a new array, empty when nothing
            // matched.
            return _intelliSenseItems.OrderByDescending(item => item.Key).Select(item => item.Value).ToArray();
        }

        /// <summary>
        /// Token offsets are line-relative, so the text starts at the line's start offset plus the
        /// token offset; any failure yields an empty string instead of an exception.
        /// </summary>
        private static string GetTokenText(SynEdControl syned, int nLine, Token token)
        {
            var text = "";
            try
            {
                var start = syned.Buffer.GetLineStartOffset(nLine) + token.Offset;
                text = syned.Buffer.GetText(start, token.Length);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception) { }

            return text;
        }

        /// <summary>
        /// Builds the static completion items in the order keywords, known types, built-in types,
        /// commands; keyword and command items get icons, type items are created with a null icon.
        /// </summary>
        private Dictionary<string, IntelliSenseItem> InitStaticIntelliSenseItems()
        {
            var intelliSenseItems = new Dictionary<string, IntelliSenseItem>();

            // KEYWORDS lists IS_MAPPED twice, but the set holds it once, so it is added only once
            // here.
            foreach(var item in KEYWORDS)
            {
                intelliSenseItems.Add(item, new IntelliSenseItem(Common.FTL_KEYWORD_ICON, item, Common.FTL_KEYWORD_TEXT, item, ""));
            }

            foreach(var knownType in KNOWN_TYPES)
            {
                intelliSenseItems.Add(knownType, new IntelliSenseItem(null, knownType, Common.KNOWN_TYPE_TEXT, knownType, ""));
            }

            foreach (var builtInType in BUILTIN_TYPES)
            {
                intelliSenseItems.Add(builtInType, new IntelliSenseItem(null, builtInType, Common.BUILTIN_TYPE_TEXT, builtInType, ""));
            }

            foreach(var command in FTL_COMMANDS)
            {
                intelliSenseItems.Add(command, new IntelliSenseItem(Common.FTL_COMMAND_ICON, command, Common.FTL_COMMAND_TEXT, command, ""));
            }

            return intelliSenseItems;
        }
    }
}
