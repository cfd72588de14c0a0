using System;
using System.Drawing;
using System.ComponentModel;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
    /// <summary>
    /// Different characteristics of nodes
    /// </summary>
    [Flags]

    public enum BasicTypeNodeFlags : int
    {
        /// <summary>
        /// Normal node, no special characteristics
        /// </summary>
        [ReleasedEnumMember]
        Normal = 0,

        /// <summary>
        /// Node refers to an IN parameter of an instance in a visualization element e.g. Pin
        /// </summary>
        [ReleasedEnumMember]
        InterfaceVarInput = 1,

        /// <summary>
        /// Node refers to an IN-OUT parameter of an instance in a visualization element e.g. Pin
        /// </summary>
        [ReleasedEnumMember]
        InterfaceVarInout = 2,

        /// <summary>
        /// Node refers to a general parameter (VAR) of an instance in a visualization element e.g. Pin
        /// </summary>
        [ReleasedEnumMember]
        InterfaceVar = 4,
        /// <summary>
        /// Node refers to a reference of an instance in a visualization element e.g. Pin
        /// </summary>
        [ReleasedEnumMember]
        InterfaceVarReference = 8,
        /// <summary>
        /// Node refers to a tab control parameter of an instance in a visualization element e.g. Pin
        /// </summary>
        [ReleasedEnumMember]
        TabControlParameter = 16,
    }

    /// <summary>
    /// Specifies the method which is called after a user changed a variable with the "..." button in a signal list control
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// Use Assign-method
        /// </summary>
        [ReleasedEnumMember]
        Assignment = 0,
        /// <summary>
        /// Use AssignExpression method.
        /// </summary>
        [ReleasedEnumMember]
        AssignExpression = 1,
        /// <summary>
        /// User had clicked the up button
        /// </summary>
        [ReleasedEnumMember]
        Previous = 2,
        /// <summary>
        /// User has clicked the down button
        /// </summary>
        [ReleasedEnumMember]
        Next = 3
    }

    /// <summary>
    /// Flags to restrict the behavior of the assignment editor
    /// </summary>
    [Flags]
    public enum CommonAttributes : ulong
    {
        /// <summary>
        /// No restriction
        /// </summary>
        [ReleasedEnumMember]
        None = 0ul,
        /// <summary>
        /// Element is private and cannot be seen outside the Element
        /// </summary>
        [ReleasedEnumMember]
        Visibility = 1ul,
        /// <summary>
        /// Only an expression can be assigned, no column "Local" - remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        OmitAssign = 2ul,
        /// <summary>
        /// deprecated, remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        AddressAssign = 4ul,
        /// <summary>
        /// No relaxed type checking
        /// </summary>
        [ReleasedEnumMember]
        ExactType = 8ul,
        /// <summary>
        /// multiple usage of a variable is allowed
        /// </summary>
        [ReleasedEnumMember]
        MultipleUsage = 16ul,
        /// <summary>
        /// text variable
        /// </summary>
        [ReleasedEnumMember]
        AllocateText = 32ul,
        /// <summary>
        /// is Entry Variable? - remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        TypeAssignSource = 64ul,
        /// <summary>
        /// is Exit Variable? - remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        TypeAssignDest = 128ul,
        /// <summary>
        /// is Flag Variable? - remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        FlagValue = 256ul,
        /// <summary>
        /// Is the Offset of a Flag Variable? - remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        FlagOffset = 512ul,
        /// <summary>
        /// is Base variable? - remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        FlagBase = 1024ul,
        /// <summary>
        /// is Container Variable? - remnant of the visualization of the old visualization editor
        /// </summary>
        [ReleasedEnumMember]
        FlagVariable = 2048ul,
        /// <summary>
        /// can only be assigned with a variable
        /// </summary>
        [ReleasedEnumMember]
        Input = 4096ul,
        /// <summary>
        /// can be assigned with variable, constant or expression
        /// </summary>
        [ReleasedEnumMember]
        ComplexInitProv = 8192ul,
        /// <summary>
        /// only use to read actual value and not for member of struct
        /// </summary>
        [ReleasedEnumMember]
        Storable = 16384ul,
        /// <summary>
        /// yes=the variable is an indexed variable
        /// </summary>
        [ReleasedEnumMember]
        Animation = 32768ul,
        /// <summary>
        /// category is valid
        /// </summary>
        [ReleasedEnumMember]
        Category = 65536ul,
        /// <summary>
        /// expressions are allowed
        /// </summary>
        [ReleasedEnumMember]
        ExpressionAllowed = 131072ul,
        /// <summary>
        /// Element is editable
        /// </summary>
        [ReleasedEnumMember]
        Editable = 262144ul,
        /// <summary>
        /// Subelements are editable
        /// </summary>
        [ReleasedEnumMember]
        EditableChildren = 524288ul,
        /// <summary>
        /// Subnodes are public
        /// </summary>
        [ReleasedEnumMember]
        VisibilityChildren = 1048576ul, 
        /// <summary>
        /// Blob initialization available
        /// </summary>
        [ReleasedEnumMember]
        BlobInit = 2097152u,
        /// <summary>
        /// Bit offset node
        /// </summary>
        [ReleasedEnumMember]
        BitOffsetNode = 4194304ul,
        /// <summary>
        /// Set in LanguageModelValidator for assignments of the size to variables in a visualization element
        /// </summary>
        [ReleasedEnumMember]
        SizeAssignSource = 8388608ul,
        /// <summary>
        /// Set in LanguageModelValidator for assignments of values to the size variables in a visualization element
        /// </summary>
        [ReleasedEnumMember]
        SizeAssignDest = 16777216ul,

        /// <summary>
        /// deprecated, remnant of the visualization of the old visualization editor, is replaced by CommonAttributes.EditorType2
        /// </summary>
        [ReleasedEnumMember]
        [Obsolete("This attribute is obsolete. Please use EditorType2 instead")]
        EditorType = 33554432ul,

        /// <summary>
        /// Allows an instance variable to be connected to a variable of a standard block
        /// </summary>
        [ReleasedEnumMember]
        AttachedInstanceVariable = 67108864ul,

        /// <summary>
        /// Type has a init with Init value provider
        /// </summary>
        [ReleasedEnumMember]
        UseInitValue = 134217728ul,

        /// <summary>
        /// Used in variables for the configuration display (see ElementConfiguration)
        /// </summary>
        [ReleasedEnumMember]
        ConfigurationType = 268435456ul,

        /// <summary>
        /// Used in variables for the configuration display (see ElementConfiguration)
        /// </summary>
        [ReleasedEnumMember]
        ConfigurationDefault = 536870912ul,

        /// <summary>
        /// Used for Language Selection. --> Uses in plcvisuelement for identifier "itd"
        /// </summary>
        [ReleasedEnumMember]
        TextIdNode = 1073741824ul,

        /// <summary>
        /// Used for Language Selection. --> Uses in plcvisuelement for identifier "itd"
        /// </summary>
        [ReleasedEnumMember]
        TooltipIdNode = 2147483648ul,

        /// <summary>
        /// Enforces standard inputs in LanguageModelValidator (see Parser Scintilla)
        /// </summary>
        [ReleasedEnumMember]
        TriggerStandardInput = 4294967296ul,

        /// <summary>
        /// The new editor type for variables in the VisualElement
        /// </summary>
        [ReleasedEnumMember]
        EditorType2 = 8589934592ul,

        /// <summary>
        /// Mark VisualElement variables as required value in our own variable users
        /// </summary>
        [ReleasedEnumMember]
        RequiresValue = 0x400000000ul,

        /// <summary>
        /// Mark VisualElement variables as possible required value in our own variable users
        /// </summary>
        [ReleasedEnumMember]
        PossibleRequiredValue = 0x800000000ul,

        /// <summary>
        /// Mark VisualElement variables that only var access is accepted (like in expression as constants not accepted for variables)
        /// </summary>
        [ReleasedEnumMember]
        UseOnlyVarAccess = 0x1000000000ul,

        /// <summary>
        /// Mark VisualElement variables that only var access is underlying to the accepted data
        /// </summary>
        [ReleasedEnumMember]
        PossibleOnlyVarAccess = 0x2000000000ul,

        /// <summary>
        /// Mark VisualElement variables as possible toggle variable to write and 
        /// read tap selection for elements which use the MultiStateElement (Tabcontrol and Screenswitch)
        /// </summary>
        [ReleasedEnumMember]
        UseDefaultToggleTapVariable = 0x4000000000ul,

        [ReleasedEnumMember]
        AnimationBasic = 0x8000000000ul,

        /// <summary>
        /// Element does not offer any animation besides an overlayed visualisation
        /// </summary>
        [ReleasedEnumMember]
        OverlayVisuOnly = 0x10000000000ul
    }

    /// <summary>
    /// Defines a type which represents a constant or an expression with optional parameters. If it represents a constant it defines a string column otherwise a combobox for the optional expression parameter is shown.
    /// </summary>
    public enum ConstantWithOptionalExpressionType
    {
        /// <summary>
        /// The user should insert a constant value.
        /// </summary>
        [ReleasedEnumMember]
        Constant = 0,
        /// <summary>
        /// The user should insert an expression.
        /// </summary>
        [ReleasedEnumMember]
        Expression = 1
    }

    /// <summary>
    /// Stores visualization-editor's and visualization screen's mouse-cursor type in addition to those defined by Windows forms
    /// </summary>
    public enum CursorState
    {
        /// <summary>
        /// arrow cursor
        /// </summary>
        [ReleasedEnumMember]
        ARROW = 0,
        /// <summary>
        /// hand-shaped cursor show while creating/modifying an element
        /// </summary>
        [ReleasedEnumMember]
        HAND,
        /// <summary>
        /// cursor shapes while moving an element
        /// </summary>
        [ReleasedEnumMember]
        MOVE,
        /// <summary>
        /// cursor-type used when modifying a element
        /// </summary>
        [ReleasedEnumMember]
        MODIFY,
        /// <summary>
        /// cursor-type used when an element is double-clicked
        /// </summary>
        [ReleasedEnumMember]
        EDIT
    };

    /// <summary>
    /// Various state definitions while moving an element on the visualization editor and screen
    /// </summary>
    public enum DragState
    {
        /// <summary>
        /// initial state
        /// </summary>
        [ReleasedEnumMember]
        START = 0,
        /// <summary>
        /// defines the dragging mode
        /// </summary>
        [ReleasedEnumMember]
        MOVE,
        /// <summary>
        /// defines an IDLE mode when no dragging is active
        /// </summary>
        [ReleasedEnumMember]
        IDLE
    };

    /// <summary>
    /// Format of the array definition
    /// Determine the form in which you can define an array of a structure
    /// </summary>
    [TypeGuid("{EBAACB5D-5A32-412B-9087-31925070BE93}")]
    public enum EArrayType
    {
        /// <summary>
        /// Definition for internal purposes - sets Source text to undefined
        /// </summary>
        [ReleasedEnumMember]
        Invalid = -1,	// EArrayTypeInvalid 
        /// <summary>
        /// Definition for internal purposes - sets Arraytype undefined
        /// </summary>
        [ReleasedEnumMember]
        Undefined = 0,	//EArrayTypeUndefined 
        /// <summary>
        /// Definition for internal purposes - replaced by visualization-elements editor to pass behaviour to the underlying C code
        /// </summary>
        [ReleasedEnumMember]
        OneDimensional,	// EArrayTypeOneDimensional 
        /// <summary>
        /// Definition for internal purposes - replaced by visualization-elements editor to pass behaviour to the underlying C code
        /// </summary>
        [ReleasedEnumMember]
        TwoDimensional,	// EArrayTypeTwoDimensional 
        /// <summary>
        /// The Array is defined in order of its fields and then count each field
        /// </summary>
        [ReleasedEnumMember]
        ArrayOfStruct,	// EArrayTypeArrayOfStruct 
        /// <summary>
        /// The array length is set to the value of variables
        /// </summary>
        [ReleasedEnumMember]
        Variable,		// EArrayTypeVariableLen
    };

    /// <summary>
    /// Automatic adjustment bar-chart entries
    /// </summary>
    public enum EAxisScaleMode
    {
        /// <summary>
        /// Auto adjustment of bar-chart
        /// </summary>
        [ReleasedEnumMember]
        Auto = 0,
        /// <summary>
        /// maximum length of bar chart
        /// </summary>
        [ReleasedEnumMember]
        FixedLength,
        /// <summary>
        /// maximum value of bar chart
        /// </summary>
        [ReleasedEnumMember]
        Fixed
    };

    /// <summary>
    /// Format of the cursor
    /// </summary>
    [TypeGuid("{FC56B64F-3003-438B-A095-A8C34F60EBC3}")]
    public enum ECursorTypes
    {
        /// <summary>
        /// Invisible cursor (deprecated)
        /// </summary>
        [ReleasedEnumMember]
        None = 0,
        /// <summary>
        /// vertical cursor
        /// </summary>
        [ReleasedEnumMember]
        Vertical,
        /// <summary>
        /// larger cursor
        /// </summary>
        [ReleasedEnumMember]
        Cross_big,
        /// <summary>
        /// smaller cursor
        /// </summary>
        [ReleasedEnumMember]
        Cross_small,
        /// <summary>
        /// cursor shows also the values of the curves
        /// </summary>
        [ReleasedEnumMember]
        Interceptor
    };

    /// <summary>
    /// Type of curve 
    /// </summary>
    [TypeGuid("{1B7E32D0-4091-4A15-B16C-C7D762D00E8D}")]
    public enum ECurveType
    {
        /// <summary>
        /// Curve is drawn as a line
        /// </summary>
        [ReleasedEnumMember]
        Line = 0,
        /// <summary>
        /// Curve is drawn as a area
        /// </summary>
        [ReleasedEnumMember]
        Area
    }

    /// <summary>
    /// Type of Diagram Background
    /// </summary>
    [TypeGuid("{850772DF-8869-4634-9069-D5440BB9A234}")]
    public enum EDiagramBackground
    {
        /// <summary>
        /// Definition for internal purposes - sets diagram type undefined
        /// </summary>
        [ReleasedEnumMember]
        Undefined = -1,
        /// <summary>
        /// No Background
        /// </summary>
        [ReleasedEnumMember]
        NoBackground = 0,
        /// <summary>
        /// Draw Backgground
        /// </summary>
        [ReleasedEnumMember]
        DrawBackground,
        /// <summary>
        /// From Style
        /// </summary>
        [ReleasedEnumMember]
        FromStyle
    };

    /// <summary>
    /// Editor positions with various positions in the visualization editor
    /// </summary>
    public enum EEditorPosition : long
    {
        /// <summary>
        /// Variable undefined
        /// </summary>
        [ReleasedEnumMember]
        Undefined = 0,	// EEditorPositionUndefined
        /// <summary>
        /// Variable requested
        /// </summary>
        [ReleasedEnumMember]
        Variable = 1,	// EEditorPositionVariable
        /// <summary>
        /// Variable following trigger requested
        /// </summary>
        [ReleasedEnumMember]
        TriggerVariable = 2,	// EEditorPositionTriggerVariable */
        /// <summary>
        /// Variable following condition requested
        /// </summary>
        [ReleasedEnumMember]
        RecordCondition = 3,	// EEditorPositionRecordCondition */

        /// <summary>
        /// Variable requested
        /// </summary>
        [ReleasedEnumMember]
        VisibilityVariable = 4,	// EEditorPositionVisibilityVariable */
        /// <summary>
        /// Variable requested
        /// </summary>
        [ReleasedEnumMember]
        TrendDisplaySettingVariableName = 5,	// EEditorPositionTrendDisplaySettingVariableName */
        [ReleasedEnumMember]
        TrendDisplaySettingVariableVisibility = 6	// EEditorPositionTrendDisplaySettingVariableVisibility */
    }

    /// <summary>
    /// Orientation of an element
    /// </summary>
    public enum EElementOrientation
    {
        /// <summary>
        /// A horizontal element is an element with an orientation to left or right
        /// </summary>
        [ReleasedEnumMember]
        Horizontal = 0,
        /// <summary>
        /// A vertical element is an element with an orientation to bottom or top
        /// </summary>
        [ReleasedEnumMember]
        Vertical
    };

    /// <summary>
    /// Representation of background type of a variable and fields with gradient background
    /// </summary>
    [TypeGuid("{1158ACAA-423D-40FE-8408-982445263105}")]
    public enum EFillingType
    {
        /// <summary>
        /// Background of a element like a field or variable is transparent
        /// </summary>
        [ReleasedEnumMember]
        NoBackground = 0,
        /// <summary>
        /// Background of a element like a field or variable is drawn with a specific color
        /// </summary>
        [ReleasedEnumMember]
        DrawBackground,
        /// <summary>
        /// A gradient background is used
        /// </summary>
        [ReleasedEnumMember]
        Gradient
    };

    /// <summary>
    /// Representation of background type in graph-element
    /// </summary>
    [TypeGuid("{0E8D58CB-4505-4601-A5EE-4E4820F6BC9A}")]
    public enum EGraphType
    {
        /// <summary>
        /// Definition for internal purposes - does not draw on graph
        /// </summary>
        [ReleasedEnumMember]
        None = 0,
        /// <summary>
        /// Curve is drawn as line-curve between values in graph element
        /// </summary>
        [ReleasedEnumMember]
        LineWithPoints,
        /// <summary>
        /// No to be supported
        /// </summary>
        [ReleasedEnumMember]
        Cross,
        /// <summary>
        /// Cannot be supported. Not implemented as it needs some complex calculation effort
        /// </summary>
        [Obsolete("No longer supported. Only defined for compatibility reasons.")]
        [ReleasedEnumMember]
        Spline,
        /// <summary>
        /// Curve is drawn as a line with step-wise steps 
        /// </summary>
        [ReleasedEnumMember]
        StepWithPoints,
        /// <summary>
        /// Nto to be supported
        /// </summary>
        [ReleasedEnumMember]
        Point,
        /// <summary>
        /// No longer supported
        /// </summary>
        [Obsolete("No longer supported. Only defined for compatibility reasons.")]
        [ReleasedEnumMember]
        Circles,
        /// <summary>
        /// No longer supported
        /// </summary>
        [Obsolete("No longer supported. Only defined for compatibility reasons.")]
        [ReleasedEnumMember]
        Boxes,
        /// <summary>
        /// Curve is drawn as line
        /// </summary>
        [ReleasedEnumMember]
        Lines,
        /// <summary>
        /// Curve is drawn with step-wise steps
        /// </summary>
        [ReleasedEnumMember]
        Step,
        /// <summary>
        /// Curve is drawn as a line with cross points
        /// </summary>
        [ReleasedEnumMember]
        LinesWithCrosses,
        /// <summary>
        /// Curve is drawn with step-wise steps with cross points
        /// </summary>
        [ReleasedEnumMember]
        StepWithCrosses,
        /// <summary>
        /// Curve is drawn as a line with large points
        /// </summary>
        [ReleasedEnumMember]
        BigCircle,
        /// <summary>
        /// Curve is drawn as a line with small points
        /// </summary>
        [ReleasedEnumMember]
        SmallCircle,
        /// <summary>
        /// Curve is drawn as a line with large points
        /// </summary>
        [ReleasedEnumMember]
        LinesWithBigCircle,
        /// <summary>
        /// Curve is drawn with step-wise steps with large points
        /// </summary>
        [ReleasedEnumMember]
        StepWithBigCircle,
        /// <summary>
        /// Curve is drawn as a line with small points
        /// </summary>
        [ReleasedEnumMember]
        LinesWithSmallCircle,
        /// <summary>
        /// Curve is drawn with step-wise steps with small points
        /// </summary>
        [ReleasedEnumMember]
        StepWithSmallCircle
    };

    /// <summary>
    /// Visualization-editor's and visualization screen's available grid lines
    /// </summary>
    [TypeGuid("{5D8D9D4B-1209-4558-B902-CE8BE3EBE94C}")]
    public enum EGridTypes
    {
        /// <summary>
        /// No grid lines drawn (0);
        /// </summary>
        [ReleasedEnumMember]
        None = 0,
        /// <summary>
        /// big squared grid-pattern
        /// </summary>
        [ReleasedEnumMember]
        Large = 1,
        /// <summary>
        /// narrow squared grid-pattern
        /// </summary>
        [ReleasedEnumMember]
        Narrow = 2,
        /// <summary>
        /// large dotted grid-pattern
        /// </summary>
        [ReleasedEnumMember]
        Dot_large = 3,
        /// <summary>
        /// normal dotted grid-pattern
        /// </summary>
        [ReleasedEnumMember]
        Dot_narrow = 4,
        /// <summary>
        /// large horizontal lines
        /// </summary>
        [ReleasedEnumMember]
        HLarge = 5,
        /// <summary>
        /// normal horizontal lines
        /// </summary>
        [ReleasedEnumMember]
        HNarrow = 6,
        /// <summary>
        /// large vertical lines
        /// </summary>
        [ReleasedEnumMember]
        VLarge = 7,
        /// <summary>
        /// normal vertical lines
        /// </summary>
        [ReleasedEnumMember]
        VNarrow = 8
    };

    /// <summary>
    /// Various Pen styles used while painting the Visualization elements
    /// </summary>
    [TypeGuid("{FC90B693-4D2E-42BF-A170-F857424E47D7}")]
    public enum EPenStyle : short
    {
        /// <summary>
        /// Solid pen - Sequence states of visualization element
        /// </summary>
        [ReleasedEnumMember]
        Solid = 0,
        /// <summary>
        /// Dashed pen - for visualization element
        /// </summary>
        [ReleasedEnumMember]
        Dashed,
        /// <summary>
        /// Dotted pen - for visualization element
        /// </summary>
        [ReleasedEnumMember]
        Dotted,
        /// <summary>
        /// Dash-dotted pen - for visualization element
        /// </summary>
        [ReleasedEnumMember]
        DashDotted,
        /// <summary>
        /// Dash-dot-dotted pen - for visualization element
        /// </summary>
        [ReleasedEnumMember]
        DashDotDotted,
        /// <summary>
        /// Defines lines which will not be visible - for visualization element
        /// </summary>
        [ReleasedEnumMember]
        Hollow
    };

    /// <summary>
    /// Defines the relation of a local frame to switch to relative to the current local frame
    /// </summary>
    [TypeGuid("{D504DC6A-266B-4E7B-8EC4-2EBDBDCB0A12}")]
    public enum EStepLocalFrameSelectionAction
    {
        /// <summary>
        /// Switch to the local frame after the current local frame
        /// </summary>
        [ReleasedEnumMember]
        SwitchNext = 0,
        /// <summary>
        /// Switch to the local frame before the current local frame
        /// </summary>
        [ReleasedEnumMember]
        SwitchPrev = 1,
        /// <summary>
        /// Switch to the last local frame
        /// </summary>
        [ReleasedEnumMember]
        SwitchLast = 2,
        /// <summary>
        /// Switch to the first local frame
        /// </summary>
        [ReleasedEnumMember]
        SwitchFirst = 3
    }

    /// <summary>
    /// Towards which components intends the package ?
    /// </summary>
    public enum ETraceMgrPacketConsumer
    {
        /// <summary>
        /// recipient is the trace-configuration component
        /// </summary>
        [ReleasedEnumMember]
        Trace = 0,

        /// <summary>
        /// recipient is the online trend currently in progress
        /// </summary>
        [ReleasedEnumMember]
        TrendRecording = 1,
    };

    /// <summary>
    /// Background-types of the visualization element Chart (bar chart, line chart)
    /// </summary>
    [TypeGuid("{18FD7B05-4093-4A7E-B326-C9275E3EDE53}")]
    public enum EXYAxisBackgroundType
    {
        /// <summary>
        /// invalid condition
        /// </summary>
        [ReleasedEnumMember]
        NotValid = -1,
        /// <summary>
        /// no background
        /// </summary>
        [ReleasedEnumMember]
        NoBackground = 0,
        /// <summary>
        /// draws background
        /// </summary>
        [ReleasedEnumMember]
        DrawBackground,
        /// <summary>
        /// gradient background
        /// </summary>
        [ReleasedEnumMember]
        Gradient,
        /// <summary>
        /// image as background
        /// </summary>
        [ReleasedEnumMember]
        Image
    };

    /// <summary>
    /// Settings-options enum for the chart element
    /// </summary>
    [TypeGuid("{7C40905A-8114-4339-AEC3-EA31D8C79E46}")]
    public enum EXYAxisOption
    {
        /// <summary>
        /// Visible number disable
        /// </summary>
        [ReleasedEnumMember]
        NUM_DISABLE = 0x00000001,
        /// <summary>
        /// Min-value number disable
        /// </summary>
        [ReleasedEnumMember]
        MIN_NUM_DISABLE = 0x00000002,
        /// <summary>
        /// Max-value number disable
        /// </summary>
        [ReleasedEnumMember]
        MAX_NUM_DISABLE = 0x00000004,
        /// <summary>
        /// Middle-value number disable
        /// </summary>
        [ReleasedEnumMember]
        MIDDLE_NUM_DISABLE = 0x00000008,
        /// <summary>
        /// Over-number enable
        /// </summary>
        [ReleasedEnumMember]
        OVERNUMBER_ENABLE = 0x00000010,
        /// <summary>
        /// VisibleAxis disable
        /// </summary>
        [ReleasedEnumMember]
        VIS_AXIS_DISABLE = 0x00000020,
        /// <summary>
        /// extra space disable
        /// </summary>
        [ReleasedEnumMember]
        EXTRA_SPACE_DISABLE = 0x00000040,
        /// <summary>
        /// origin axes overlap disable
        /// </summary>
        [ReleasedEnumMember]
        ORIG_AXES_OVERLAP_DISABLE = 0x00000080
    };

    /// <summary>
    /// Position of the axis with respect to the visualization element
    /// </summary>
    [TypeGuid("{F2F900F1-A26A-46DB-8D08-BB8D3A605655}")]
    public enum EXYAxisPosition
    {
        /// <summary>
        /// x axis
        /// </summary>
        [ReleasedEnumMember]
        Axis_X = 0,
        /// <summary>
        /// axis appears at the left
        /// </summary>
        [ReleasedEnumMember]
        Axis_Left,
        /// <summary>
        /// axis appears at the right
        /// </summary>
        [ReleasedEnumMember]
        Axis_Right
    };

    /// <summary>
    /// Image-style of the visualization element Chart (bar chart, line chart)
    /// </summary>
    [TypeGuid("{3F55F26A-BAE9-40D5-8E8C-EA6EF35FE134}")]
    public enum EXYBackgroundImageStyle
    {
        /// <summary>
        /// preserves the aspect ratio of the image and centers it within the available area
        /// </summary>
        [ReleasedEnumMember]
        Isotropic = 0,
        /// <summary>
        /// fills the visualization elements area with the image if ratio of width:height of visualization element is same as the image
        /// </summary>
        [ReleasedEnumMember]
        Anisotropic,
        /// <summary>
        /// displays the image at its original size
        /// </summary>
        [ReleasedEnumMember]
        Fixed
    };

    /// <summary>
    /// Background-style of the visualization element Chart (bar chart, line chart)
    /// </summary>
    [TypeGuid("{2C3B2596-E0EE-4804-A5B2-F0EC3593895F}")]
    public enum EXYBackgroundType
    {
        /// <summary>
        /// invalid condition
        /// </summary>
        [ReleasedEnumMember]
        NotValid = -1,
        /// <summary>
        /// no background
        /// </summary>
        [ReleasedEnumMember]
        NoBackground = 0,
        /// <summary>
        /// draws background
        /// </summary>
        [ReleasedEnumMember]
        DrawBackground = 1,
        /// <summary>
        /// gradient background
        /// </summary>
        [ReleasedEnumMember]
        Gradient = 2,
        /// <summary>
        /// image as background
        /// </summary>
        [ReleasedEnumMember]
        Image = 3,
        /// <summary>
        /// background color taken from the style information
        /// </summary>
        [ReleasedEnumMember]
        FromStyle = 4
    };

    /// <summary>
    /// Bar-types of the visualization element Chart (bar chart, line chart)
    /// </summary>
    [TypeGuid("{FD1311CD-EB82-4796-9E51-C29C75F14D3F}")]
    public enum EXYChartBarType
    {
        /// <summary>
        /// invalid condition
        /// </summary>
        [ReleasedEnumMember]
        NotValid = -1,
        /// <summary>
        /// Fixed length of bar in bar chart
        /// </summary>
        [ReleasedEnumMember]
        Fixed = 0,
        /// <summary>
        /// Variable length of bar according to the magnitude of data in bar chart
        /// </summary>
        [ReleasedEnumMember]
        Variable
    };

    /// <summary>
    /// Specifies the position of the insertion code in the code file for chart area
    /// </summary>
    public enum EXYCodeGenPosition
    {
        /// <summary>
        /// invalid condition
        /// </summary>
        [ReleasedEnumMember]
        NotValid = -1, 
        /// <summary>
        /// pos first element
        /// </summary>
        [ReleasedEnumMember]
        FirstCnfPgPosition = 50,
        /// <summary>
        /// pos variables
        /// </summary>
        [ReleasedEnumMember]
        UpdateVariable = 50,
        /// <summary>
        /// pos auto update
        /// </summary>
        [ReleasedEnumMember]
        AutoUpdEnaVar = 51,
        /// <summary>
        /// pos element
        /// </summary>
        [ReleasedEnumMember]
        ElementVariable = 52,
        /// <summary>
        /// pos cursor
        /// </summary>
        [ReleasedEnumMember]
        CursorVariable = 53,
        /// <summary>
        /// pos axis
        /// </summary>
        [ReleasedEnumMember]
        AxisVariable = 54,
        /// <summary>
        /// pos curve
        /// </summary>
        [ReleasedEnumMember]
        CurveVariable = 55,
        /// <summary>
        /// pos curve cursor
        /// </summary>
        [ReleasedEnumMember]
        CurveCursorVariable = 56,
        /// <summary>
        /// pos curve data x
        /// </summary>
        [ReleasedEnumMember]
        CurveDataX = 57,
        /// <summary>
        /// pos curve data y
        /// </summary>
        [ReleasedEnumMember]
        CurveDataY = 58,
        /// <summary>
        /// pos curve string x
        /// </summary>
        [ReleasedEnumMember]
        CurveDataXStrElem = 59,
        /// <summary>
        /// pos curve string y
        /// </summary>
        [ReleasedEnumMember]
        CurveDataYStrElem = 60,
        /// <summary>
        /// pos curve index min
        /// </summary>
        [ReleasedEnumMember]
        CurveDataIxMin = 61,
        /// <summary>
        /// pos curve index max
        /// </summary>
        [ReleasedEnumMember]
        CurveDataIxMax = 62,
        /// <summary>
        /// pos axis min value
        /// </summary>
        [ReleasedEnumMember]
        AxisMinValueVar = 63,
        /// <summary>
        /// pos axis max value
        /// </summary>
        [ReleasedEnumMember]
        AxisMaxValueVar = 64
    }

    /// <summary>
    /// Different variable Options for the chart element
    /// </summary>
    [TypeGuid("{8E2264E1-1E8E-4ED0-BC4A-AA4CD782BDA2}")]
    public enum EXYCommon
    {
        /// <summary>
        /// Element property for level line display
        /// </summary>
        [ReleasedEnumMember]
        LevelLines = 10
    };

    /// <summary>
    /// Chart Type of the visualization element Chart (bar chart, line chart)
    /// </summary>
    [TypeGuid("{E88E3803-2E3F-480F-BE3B-D7E9596B5D02}")]
    public enum EXYCurveChartType
    {
        /// <summary>
        /// invalid condition
        /// </summary>
        [ReleasedEnumMember]
        NotValid = -1,
        /// <summary>
        /// chart type as a line
        /// </summary>
        [ReleasedEnumMember]
        Line = 0,
        /// <summary>
        /// chart type as a bar
        /// </summary>
        [ReleasedEnumMember]
        Bar,
        /// <summary>
        /// chart type as a area
        /// </summary>
        [ReleasedEnumMember]
        Area
    }

    /// <summary>
    /// Background-style of the curve in the chart 
    /// </summary>
    [TypeGuid("{0DD8F527-8851-498A-B459-9C03DD2E902E}")]
    public enum EXYCurveFillingType
    {
        /// <summary>
        /// invalid condition
        /// </summary>
        [ReleasedEnumMember]
        NotValid = -1,
        /// <summary>
        /// no background
        /// </summary>
        [ReleasedEnumMember]
        NoBackground = 0,
        /// <summary>
        /// draws background one color
        /// </summary>
        [ReleasedEnumMember]
        DrawBackground,
        /// <summary>
        /// draws background with the gradient specifications of end color and start color
        /// </summary>
        [ReleasedEnumMember]
        Gradient
    };

    /// <summary>
    /// Type of curve-lines of the visualization element Chart (bar chart, line chart)
    /// </summary>
    [TypeGuid("{FAD15581-5FDD-4129-A5B1-714DFEAE11B7}")]
    public enum EXYCurveLineType
    {
        /// <summary>
        /// curve as a line
        /// </summary>
        [ReleasedEnumMember]
        Line = 0,
        /// <summary>
        /// stepwise curve from low to high value
        /// </summary>
        [ReleasedEnumMember]
        StepL,
        /// <summary>
        /// stepwise curve from high to low value
        /// </summary>
        [ReleasedEnumMember]
        StepH,
        /// <summary>
        /// no drawing of curve
        /// </summary>
        [ReleasedEnumMember]
        NoLine
    };
}
