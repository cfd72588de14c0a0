using System;

namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.VisualPaintCommands;
	using System.Drawing;
	using System.Collections.Generic;	
	using System.Windows.Forms;
	using _3S.ElreVia.PropertyView;
	using _3S.ElreVia.Core.LanguageModel;
	using _3S.ElreVia.Core;
	using _3S.ElreVia.Core.Objects;
	using _3S.ElreVia.Core.Views;
	using _3S.ElreVia.Core.Online;
	using _3S.ElreVia.Core.Components;
	using _3S.ElreVia.InputAssistant;

    #region EXYEnumForConversion
    public enum EXYEnumForConversion
    {
        [ReleasedEnumMember]
        BackgroundType = 0,
        [ReleasedEnumMember]
        AxBackgroundType = 1,
        [ReleasedEnumMember]
        GradientType = 2,
        [ReleasedEnumMember]
        ImageType = 3,
        [ReleasedEnumMember]
        ZeroLineType = 4,
        [ReleasedEnumMember]
        PenStyle = 5,
        [ReleasedEnumMember]
        GridType = 6,
        [ReleasedEnumMember]
        AxisPos = 7,
        [ReleasedEnumMember]
        AxisOption = 8,
        [ReleasedEnumMember]
        LabelPosition = 9,
        [ReleasedEnumMember]
        CursType = 10
    }
    #endregion

    #region EXYLvLLabelPosition
    [TypeGuid("{4AC1FB42-682B-40A9-ACC0-92E1F192A7DB}")]
    public enum EXYLvLLabelPosition
    {
        [ReleasedEnumMember]
        Inline = 0,
        [ReleasedEnumMember]
        Above = 1,
        [ReleasedEnumMember]
        Below = 2,
        [ReleasedEnumMember]
        Left = 3,
        [ReleasedEnumMember]
        Right = 4
    }
    #endregion

    #region EXYPointType
    [TypeGuid("{B6F1AC96-ECD4-45F1-8E46-B7F178F132F1}")]
    public enum EXYPointType
    {
        [ReleasedEnumMember]
        None = 0,
        [ReleasedEnumMember]
        Dot = 1,
        [ReleasedEnumMember]
        Cross = 2,
        [ReleasedEnumMember]
        SmallCircle = 3,
        [ReleasedEnumMember]
        BigCircle = 4
    }
    #endregion

    #region EXYUpdateType
    [TypeGuid("{5E420E0C-39FD-496A-9D29-DE29C952FB0E}")]
    public enum EXYUpdateType
    {
        [ReleasedEnumMember]
        NotValid = -1,
        [ReleasedEnumMember]
        Variable = 0,
        [ReleasedEnumMember]
        Automatic = 1
    }
    #endregion

    #region EXYVariableAttrib
    [TypeGuid("{76221D8A-23E1-441C-BA62-A3BF5F2EF4D2}")]
    public enum EXYVariableAttrib
    {
        [ReleasedEnumMember]
        None = 0,
        [ReleasedEnumMember]
        Enum = 1,
        [ReleasedEnumMember]
        Struct = 2,
        [ReleasedEnumMember]
        Constant = 4,
        [ReleasedEnumMember]
        Number = 8
    }
    #endregion

    #region EZeroLineTypes
    [TypeGuid("{F0BAEE0E-366B-40E2-A426-AFB96ED47C45}")]
    public enum EZeroLineTypes
    {
        [ReleasedEnumMember]
        None = 0,
        [ReleasedEnumMember]
        Y_Axis = 1,
        [ReleasedEnumMember]
        X_Axis = 2,
        [ReleasedEnumMember]
        Both = 3
    }
    #endregion

    #region FontSizeUnits
    /// <summary>
    /// Units for font sizes
    /// </summary>
    [ReleasedClass]
    public static class FontSizeUnits
    {
        public const string Point = "pt";
        public const string Pixel = "px";
    }
    #endregion

    #region FrameSelectionType
    public enum FrameSelectionType
    {
        [ReleasedEnumMember]
        Locally = 0,
        [ReleasedEnumMember]
        Globally = 1,
        [ReleasedEnumMember]
        StepLocally = 2
    }
    #endregion

    #region GlobalAssignType
    public enum GlobalAssignType
    {
        [ReleasedEnumMember]
        Directly = 0,
        [ReleasedEnumMember]
        Expression = 1
    }
    #endregion

    #region HotkeyRaiseEvents
    [Flags]
    public enum HotkeyRaiseEvents
    {
        [ReleasedEnumMember]
        None = 0,
        [ReleasedEnumMember]
        MouseDown = 1,
        [ReleasedEnumMember]
        MouseUp = 2
    }
    #endregion

    #region AnimationVisualization
    #region IAnimatedElementCreator

    /// <summary>
    /// Provides access to all animations properties (the animation panel 
    /// shown in the animation configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IAnimatedElementCreator
    {
        /// <summary>
        /// Expression for the invisible animation
        /// </summary>
        string InvisibleExpression { get; set; }

        /// <summary>
        /// Expression for the deactivate inputs animation
        /// </summary>
        string DeactivateInputsExpression { get; set; }
    }
    #endregion

    #region IAnimatedColoredElementCreator
    /// <summary>
    /// Provides access to all animation properties of a colored element (the animation panel 
    /// shown in the animation configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IAnimatedColoredElementCreator
    {
        /// <summary>
        /// The expression values which is determining the toggle color
        /// </summary>
        string ToggleColorExpression { get; set; }
        /// <summary>
        /// The expression value which is determining the color
        /// </summary>
        string ColorExpression  { get; set; }

        /// <summary>
        /// The expression value which is determining the alarm color
        /// </summary>
        string ColorAlarmExpression { get; set; }
    }
    #endregion

    #region IAnimatedBorderedElementCreator
    /// <summary>
    /// Provides access to all animation properties of a bordered element (the animation panel 
    /// shown in the animation configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IAnimatedBorderedElementCreator
    {
        /// <summary>
        /// The expression value which is determining the line width
        /// </summary>
        string LineWidthExpression { get; set; }
        /// <summary>
        /// The expression value which is determining the frame color
        /// </summary>
        string FrameColorExpression  { get; set; }

        /// <summary>
        /// The expression value which is determining the alarm frame color
        /// </summary>
        string FrameColorAlarmExpression { get; set; }

        /// <summary>
        /// The expression values which is determining the frame attributes
        /// </summary>
        string FrameAttributesExpression { get; set; }
    }
    #endregion

    #region IAnimatedTextElementCreator
    /// <summary>
    /// Provides access to all animation properties of a text element (the animation panel 
    /// shown in the animation configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IAnimatedTextElementCreator
    {
        /// <summary>
        /// The variable or expression which is determining text symbol 
        /// </summary>
        string TextVariableExpression { get; set; }

        /// <summary>
        /// The variable or expression which is determining tooltip symbol 
        /// </summary>
        string TooltipVariableExpression { get; set; }

        /// <summary>
        /// The current textlist number
        /// </summary>
        string Textlist { get; set; }

        /// <summary>
        /// The current textlist index
        /// </summary>
        string TextIndex { get; set; }

        /// <summary>
        /// The current tooltip textlist index
        /// </summary>
        string TooltipIndex { get; set; }

        /// <summary>
        /// The expression value which is determining the font name
        /// </summary>
        string FontNameExpression { get; set; }

        /// <summary>
        /// The expression value which is determining the font height
        /// </summary>
        string FontHeightExpression { get; set; }

        /// <summary>
        /// The expression value which is determining the font flags
        /// </summary>
        string FontFlagsExpression { get; set; }

        /// <summary>
        /// The expression value which is determining the font char set
        /// </summary>
        string CharSetExpression { get; set; }

        /// <summary>
        /// The expression value which is determining the font color
        /// </summary>
        string FontColorExpression { get; set; }
    }
    #endregion

    #region IAnimatedBitmapElementCreator
    /// <summary>
    /// Provides access to all animation properties of a bitmap element (the animation panel 
    /// shown in the animation configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IAnimatedBitmapElementCreator
    {
        /// <summary>
        /// the expression value which is determining the Bitmap ID
        /// </summary>
        string BitmapIDExpression { get; set; }
    }
    #endregion

    #region IAnimatedRectangularElementCreator
    /// <summary>
    /// Provides access to all animation properties of a rectangular element (the animation panel 
    /// shown in the animation configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IAnimatedRectangularElementCreator
    {
        /// <summary>
        /// Absolut movement X
        /// </summary>
        string AbsoluteMovementX { get; set; }

        /// <summary>
        /// Absolut movement Y
        /// </summary>
        string AbsoluteMovementY { get; set; }

        /// <summary>
        /// Absolut movement rotation
        /// </summary>
        string AbsoluteMovementRotation { get; set; }

        /// <summary>
        /// Absolut movement scaling
        /// </summary>
        string AbsoluteMovementScaling { get; set; }

        /// <summary>
        /// Relative movement top left X
        /// </summary>
        string RelativeMovementTopLeftX { get; set; }

        /// <summary>
        /// Relative movement top left Y
        /// </summary>
        string RelativeMovementTopLeftY { get; set; }

        /// <summary>
        /// Relative movement bottom right X
        /// </summary>
        string RelativeMovementBottomRightX { get; set; }

        /// <summary>
        /// Relative movement bottom right Y
        /// </summary>
        string RelativeMovementBottomRightY { get; set; }
    }
    #endregion
    #region IAnimatedFilledElementCreator
    /// <summary>
    /// Provides access to all animation properties of a filled element (the animation panel 
    /// shown in the animation configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IAnimatedFilledElementCreator
    {
        /// <summary>
        /// The expression value which is determining the fill attributes
        /// </summary>
        string FillAttributesExpression { get; set; }
    }
    #endregion
    #endregion

    #region IVisualElemCreator
    /// <summary>
	/// Provides user properties of a visualization element. 
	/// This properties are also shown in the PropertyView.
	/// </summary>
    public partial interface IVisualElemCreator
	{
	}
	#endregion

    #region IColoredElementCreator
    /// <summary>
    /// Provides access to all properties of a colored element
    /// </summary>
    [ReleasedInterface]
    public interface IColoredElementCreator
	{
		/// <summary>
		/// The foreground color, i.e. the color of the element content.
		/// </summary>
        Color Color {get; set;}

        /// <summary>
        /// The flash color, i.e. the color, which is shown if the element is in alarm state.
        /// </summary>
        Color ColorAlarm {get; set;}
    }
    #endregion

    #region IRectangularElementCreator
    public partial interface IRectangularElementCreator
    {
        int Top { get; set; }
        int Left { get; set; }
        int Right { get; set; }
        int Bottom { get; set; }
    }
    #endregion

    #region IBitmapElementCreator
    /// <summary>
	/// Provides access to the all properties of a bitmap element
	/// </summary>
    [ReleasedInterface]
    public interface IBitmapElementCreator
	{
		/// <summary>
		/// The BitmapID
		/// </summary>
        string BitmapID {get; set;}
    }
    #endregion

    #region IScalingElementCreator
    public partial interface IScalingElementCreator
    {
        bool Scalable { get; set; }
    }
    #endregion

    #region ISimpleRectangularElementCreator
    public partial interface ISimpleRectangularElementCreator
    {
        int Top { get; set; }
        int Left { get; set; }
        int Width { get; set; }
        int Height { get; set; }
    }
    #endregion

	#region ITextElementCreator
	/// <summary>
	/// Provides settings and user actions for text elements.
	/// </summary>
    public partial interface ITextElementCreator
	{
		/// <summary>
		/// The line width
		/// </summary>
        int LineWidth {get; set;}

		/// <summary>
		/// The font description
		/// </summary>
        IFontDesc FontDesc {get; set;}
	}
	#endregion
	#region IBorderedElementCreator
	/// <summary>
	/// Provides access to the all properties of a bordered element
	/// </summary>
    [ReleasedInterface]
    public interface IBorderedElementCreator
	{
		/// <summary>
		/// The line width
		/// </summary>
        int LineWidth {get; set;}

		/// <summary>
		/// The frame color
		/// </summary>
        Color FrameColor {get; set;}

        Color FrameColorAlarm {get; set;}

		/// <summary>
		/// The frame attribute
		/// </summary>
        VisuEnumPenStyle FrameAttributes {get; set;}
	}
	#endregion
	#region IBorderedElementCreator2
	/// <summary>
    /// Extends the interface <see cref="IBorderedElementCreator"/> by support of predefined style colors.
    /// The predefined style colors are defined in the visu settings which can be displayed in the main menu Menu Visu > Visu Settings > Visu Colors.
	/// </summary>
    [ReleasedInterface]
    public interface IBorderedElementCreator2 : IBorderedElementCreator
	{
        /// <summary>
		/// INamedStyleColor object for the frame color
		/// </summary>
        INamedStyleColor StyleFrameColor {get; set;}

		/// <summary>
		/// INamedStyleColor object for the alarm frame color
		/// </summary>
        INamedStyleColor StyleFrameColorAlarm {get; set;}
	}
	#endregion
	#region IColoredElementCreator2
	/// <summary>
    /// Extends the interface <see cref="IColoredElementCreator"/> by support of predefined style colors.
    /// The predefined style colors are defined in the visu settings which can be displayed in the main menu Menu Visu > Visu Settings > Visu Colors.
	/// </summary>
    [ReleasedInterface]
    public interface IColoredElementCreator2 : IColoredElementCreator
	{
		/// <summary>
		/// INamedStyleColor object for the text color
		/// </summary>
        INamedStyleColor StyleColor {get; set;}

		/// <summary>
		/// INamedStyleColor object for the alarm text color
		/// </summary>
        INamedStyleColor StyleColorAlarm {get; set;}
	}
	#endregion

    #region IAttachedElementSupportingElementCreator
    /// <summary>
    /// Provides access to the name of the anchored element to use as popup menu
    /// </summary>
    [ReleasedInterface]
    public interface IAttachedElementSupportingElementCreator
    {
        /// <summary>
        /// Name of an anchored element
        /// </summary>
        string AttachedElementInstanceName { get; set; }
    }
    #endregion

	#region IButtonCreator
	/// <summary>
	/// Interface for a button
	/// </summary>
    [ReleasedInterface]
    public interface IButtonCreator : IVisualElemCreator, IRectangularElementCreator, ITextElementCreator, IColoredElementCreator, IBitmapElementCreator, IScalingElementCreator, IAnimatedElementCreator, IAnimatedTextElementCreator, IAnimatedColoredElementCreator, IAnimatedBitmapElementCreator
	{
		/// <summary>
		/// Expression for ReadStateFromVariable
		/// </summary>
        string ButtonStateExpression {get; set;}

		/// <summary>
		/// ButtonHeight to show left upper corner an upperKey / lowerKey symbol
		/// </summary>
        int ButtonHeight {get;set;}
	}
	#endregion
    #region IComboboxArrayCreator
    [ReleasedInterface]
    public interface IComboboxArrayCreator : IVisualElemCreator, IBooleanElementCreator
    {
        string DataArray { get; set; }
        string MaxArrayIndex { get; set; }
        int RowHeight { get; set; }
        int NumRowsVisible { get; set; }
        int ScrollbarSize { get; set; }

        void SetAllColumnWidth(int[] nColumnWidthArray);
    }
    #endregion
    #region ICheckboxCreator
    [ReleasedInterface]
    public interface ICheckboxCreator : IVisualElemCreator, ISimpleRectangularElementCreator, IAnimatedElementCreator
    {
        string Variable { get; set; }
        string Text { get; set; }
        string Tooltip { get; set; }
    }
    #endregion
    #region IComboboxIntegerCreator
    [ReleasedInterface]
    public interface IComboboxIntegerCreator : IVisualElemCreator, IBooleanElementCreator
    {
        string Textlist { get; set; }
        string Imagepool { get; set; }
        int MaximumValue { get; set; }
        bool UseSubrange { get; set; }
        int SubrangeStartIndex { get; set; }
        int SubrangeEndIndex { get; set; }
        string DeactivateInputs { get; set; }
    }
    #endregion
    #region IChangeVisuInputActionCreator
    [ReleasedInterface]
    public interface IChangeVisuInputActionCreator : IInputActionCreator
    {
        ChangeType Type { get; set; }
        string Assign { get; set; }
        string AssignExpression { get; set; }
    }
    #endregion
    #region IBooleanElementCreator
    /// <summary>
    /// Provides user properties of a visualization element.
    /// This properties are also shown in the PropertyView.
    /// </summary>
    [ReleasedInterface] 
    public interface IBooleanElementCreator
    {
        /// <summary>
        /// Variable name
        /// </summary>
        string Variable { get; set; }

        /// <summary>
        /// Expression for disable
        /// </summary>
        string Invisible { get; set; }

        string Tooltip { get; set; }
        Rectangle Position { get; set; }
    }
    #endregion
    #region IClippingElementCreator
    /// <summary>
    /// Provides access to all static properties of the Clip Area element (the dialog 
    /// shown in the configuration dialog).
    /// </summary>
    [ReleasedInterface]
    public interface IClippingElementCreator
    {
        /// <summary>
        /// true if the content of the clip does not overlap the clip's borders. false else.
        /// 
        /// </summary>
        bool Clipping { get; set; }

        /// <summary>
        /// true if the frame content shall be visible on clip area. false else.
        /// 
        /// </summary>
        bool ShowFrame { get; set; }
    }
    #endregion

    #region IElementIdProvider
    [ReleasedInterface]
    public interface IElementIdProvider
    {
        string ElementId { get; }
    }
    #endregion

    #region IDateRangeSelectorCreator
    /// <summary>
    /// Interface for a DateRangeSelector
    /// </summary>
    [ReleasedInterface]
    public interface IDateRangeSelectorCreator : IVisualElemCreator, ISimpleRectangularElementCreator, IAttachedElementSupportingElementCreator, ITimeResolutionElementCreator
    {
        /// <summary>
        /// Sets the FontDescriptor
        /// </summary>
        /// <param name="font">System.Drawing.Font</param>
        /// <param name="color">System.Drawing.Color</param>
        void SetFont(Font font, Color color);
    }
    #endregion

    #region IClientObjectConfiguration
    /// <summary>
    /// Provides access to all properties of a IClientObject.
    /// </summary>
    [ReleasedInterface]
    public interface IClientObjectConfiguration
    {
        /// <summary>
        /// Flags for animation configuration.
        /// </summary>
        Boolean AnimationConfigured{get;}

        /// <summary>
        /// The duration of the animation
        /// </summary>
        String AnimationDuration{get;}

        /// <summary>
        /// Properties for IClientObject.DataChanged.
        /// Decides if the element shall be dragged to the foreground
        /// </summary>
        String BringToForeground{get;}
    }
    #endregion

    #region IClientObjectConfiguration2
    /// <summary>
    /// Provides access to all properties additional to <see cref="IClientObjectConfiguration"/> of a IClientObject.
    /// </summary>
    [ReleasedInterface]
    public interface IClientObjectConfiguration2 : IClientObjectConfiguration
    {
        /// <summary>
        /// The duration of the animation
        /// </summary>
        new String AnimationDuration{get; set;}

        /// <summary>
        /// Properties for IClientObject.DataChanged.
        /// Decides if the element shall be dragged to the foreground
        /// </summary>
        new String BringToForeground{get; set;}
    }
    #endregion
    #region IVisualElemMember
    public partial interface IVisualElemMember
    {
        string Identifier { get; }
        bool AcceptsExpressionConnection { get; }
        ITypeNodeTree TypeNodeTree { get; }
    }
    #endregion

    #region IConstantWithOptionalExpression

    /// <summary>
    /// This interface allows the distinction between a constant with and without an optional expression.
    /// </summary>
    [ReleasedInterface]
    public interface IConstantWithOptionalExpression : IGenericObject
    {
        /// <summary>
        /// The constant value
        /// </summary>
        object Constant { get; set; }

        /// <summary>
        /// Identifier, which contains the optional expression. Can be null or string.Empty.
        /// </summary>
        string Expression { get; set; }
    }

    /// <summary>
    /// Factory object for IConstantWithOptionalExpression
    /// </summary>
    [ReleasedInterface]
    public interface IConstantWithOptionalExpressionFactory
    {
        /// <summary>
        /// Create an instance of <see cref="IConstantWithOptionalExpression"/>
        /// </summary>
        /// <returns>An instance of IConstantWithOptionalExpression. If return value is null, further interface is not used.</returns>
        IConstantWithOptionalExpression CreateConstantWithOptionalExpression();
    }
    #endregion

	#region IComplexInput
    /// <summary>
    /// This interface gives access to the name and in-/output source code string of a complex input/output type 
    /// in context of the <see cref="IComplexInputsProvider"/> interface      
    /// </summary>
    [ReleasedInterface]
    public interface IComplexInput
    {
        /// <summary>
        /// This property gives access to the generated name of this complex input/output type in context 
        /// of the <see cref="IComplexInputsProvider"/> interface       
        /// </summary>
        string ImplementationName { get;}
        
        /// <summary>
        /// This property gives access to the untranslated name of this complex input/output type
        /// </summary>
        string Name { get; }

        /// <summary>
        /// This property gives access to the description of this complex input/output type
        /// </summary>
        string Description { get; }

        /// <summary>
        /// This property gives access to the <see cref="ITypeNodeTree"/> object which contains exactly one <see cref="ITypeNode"/>.
        /// Methods of the typenode like <c>CreateValueContent</c>, <c>OnValueChanging</c> will be called if properties in the PropertyViewForm changes
        /// </summary>
        ITypeNodeTree DescriptionTree { get; }
    }
    #endregion
    #region IComplexInput2
    /// <summary>
    /// This interface extends the <see cref="IComplexInput"/> interface
    /// </summary>
    [ReleasedInterface]
    public interface IComplexInput2 : IComplexInput
    {
        /// <summary>
        /// This method gives access to a <see cref="IVisualElemMember"/> for the property with given id
        /// </summary>
        /// <param name="id">
        /// The id of the property for which the <see cref="IVisualElemMember"/> is requested
        /// </param>
        /// <returns>
        /// The <see cref="IVisualElemMember"/> for the property with given id
        /// </returns>
        IVisualElemMember GetVisualElemMember(long id);
    }
    #endregion

    #region IComplexInput3
    /// <summary>
    /// This interface extends the <see cref="IComplexInput2"/> interface
    /// </summary>
    [ReleasedInterface]
    public interface IComplexInput3 : IComplexInput2, IComplexInput
    {
        /// <summary>
        /// This property gives access to the localized name of this complex input/output type
        /// </summary>
        string LocalizedName { get; }
    }
    #endregion

    #region IComplexInput4
    /// <summary>
    /// This interface extends the <see cref="IComplexInput3"/> interface
    /// </summary>
    [ReleasedInterface]
    public interface IComplexInput4 : IComplexInput3, IComplexInput2, IComplexInput
    {
        /// <summary>
        /// returns the propertyViewNode with the given object
        /// </summary>
        /// <param name="obj">
        /// the object associated with the needed propertyViewNode
        /// </param>
        /// <returns>
        /// the propertyViewNode asssociated with the given object, null otherweise
        /// </returns>
        IPropertyViewNode GetPropertyViewNode(object obj);
    }
    #endregion

    #region IComplexInputCreator
    /// <summary>
    /// This interface defines the interface necessary to create instances of <see cref="IComplexInput"/> 
    /// </summary>
    [ReleasedInterface]
    public interface IComplexInputCreator
    {
        /// <summary>
        /// This property gets the implementation name of a complex input/output type, in other words: 
        /// each instance created with this creator will have this implementation name
        /// </summary>
        string ImplementationName { get;}
    }
    #endregion

    #region IComplexInputCreatorFactory
    /// <summary>
    /// This interface defines a factory for instances of <see cref="IComplexInputCreator"/>
    /// </summary>
    [ReleasedInterface]
    public interface IComplexInputCreatorFactory
    {
        /// <summary>
        /// This method creates an instance of <see cref="IComplexInputCreator"/> for the given 
        /// complex element type <paramref name="stComplexInputTypeName"/>
        /// </summary>
        /// <param name="stComplexInputTypeName">
        /// The type name origined identifier of the complex input type the <see cref="IComplexInputCreator"/> 
        /// instance should be generated for
        /// </param>
        /// <returns>
        /// An instance of <see cref="IComplexInputCreator"/> for the given <paramref name="stComplexInputTypeName"/> if this factory 
        /// supports the given <paramref name="stComplexInputTypeName"/> and <c>null</c> otherwise
        /// </returns>
        IComplexInputCreator CreateInstance(string stComplexInputTypeName);
    }
    #endregion

    #region IComplexInputsProvider
    /// <summary>
    /// This interfaces defines an object which provides a collection of <see cref="IComplexInput"/> objects 
    /// as possible types for complex inputs/outputs
    /// </summary>
    /// <remarks>
    /// This interfaces defines a basic mechanism to determine which types of complex element input/output can be bound 
    /// to a property of a basic element. The <see cref="IVisuCommandList"/> object should call this interface 
    /// when it retrieves <see cref="IVisuCommand"/> objects from a <see cref="ITypeNode"/> object for a given property 
    /// of a visualization element and query the complex input/output types of the command by calling this interface. 
    /// The visualization element provides this interface to <see cref="ITypeNodeTree"/> objects as 
    /// <see cref="IVisualElemMemberProvider.GetProperty"/> return value.
    /// </remarks>
	[ReleasedInterface]
    public interface IComplexInputsProvider
    {
        /// <summary>
        /// This method determines the possible complex input/output types for the current property to 
        /// be bound to a variable of a complex type    
        /// </summary>
        /// <returns>
        /// An array of <see cref="IComplexInput"/> objects which describe possible complex input/output types    
        /// for the property <paramref name="node"/>  or <c>null</c> if the property <paramref name="node"/> can 
        /// not be replaced by complext element input/output types
        /// </returns>
        IComplexInput[] DetermineComplexInputs(IBasicTypeNode node);
    }
    #endregion

    #region IComplexInputsVariableSearcher
    /// <summary>
    /// This interface defines the basic mechanism needed to be implemented by objects managing 
    /// complex element inputs/outputs in order to find out which variable is used for the complex element 
    /// input/output.
    /// </summary>
    /// <remarks>
    /// The <see cref="IVisuCommandList"/> object should call this interface 
    /// when it retrieves <see cref="IVisuCommand"/> objects from a <see cref="ITypeNode"/>
    /// and a <see cref="IComplexInput"/> is assigned to the to be converted node. 
    /// The visualization element provides this interface to <see cref="TypeNodeConverter"/> methods
    /// as the conversion method column in its property grid.
    /// </remarks>
	[ReleasedInterface]
    public interface IComplexInputsVariableSearcher
    {
        /// <summary>
        /// This method determines the variable name the <paramref name="node"/> to be converted to <paramref name="complexInputsProvider"/> 
        /// is referencing.
        /// </summary>
        /// <param name="node">
        /// The to be converted basic <see cref="ITypeNode"/>
        /// </param>
        /// <param name="complexInputsProvider">
        /// The <see cref="IComplexInputsProvider"/> contains the name of the implementation the variable name has to be determined for
        /// </param>
        /// <param name="uiCurrentLanguagemodelVersion">
        /// The current laguage model version of the visu.
        /// </param>
        /// <returns>
        /// The name of the variable the <paramref name="node"/> is referencing or <c>null</c> if the node is not a complex element input/output of the type with the name <paramref name="complexInputsProvider"/>
        /// </returns>
        /// <remarks>
        /// This method should be called whenever a <see cref="ITypeNode"/> object is converted to an <see cref="IVisuCommand"/> object and 
        /// <see cref="IComplexInputsProvider"/> was set to the <see cref="ITypeNode.TypeNodeConverter"/> on the typenode. If the <paramref name="uiCurrentLanguagemodelVersion"/> is 
        /// lower then 13 the function should return an empty string instead of null. This is required in order to minimize 
        /// the impact. In the newer versions, this check also has to be done in this method.
        /// </remarks>
        string DetermineReferencedVariable(IBasicTypeNode node, IComplexInputsProvider complexInputsProvider, uint uiCurrentLanguagemodelVersion);
    }
    #endregion

    #region IComplexPropertyChangeListener
    [ReleasedInterface]
    public interface IComplexPropertyChangeListener
    {
        bool PropertyChanged(IVisualElemMemberProvider visualElemMemberProvider, Guid guidOwningObject, IPropertyViewNode propertyViewNode, ITypeNode typeNode, long lTypeNodeId, ITypeNodeTree typeNodeTree, ref object currentValue);

        void Replace(int nPositionOffset, int nLength, string stReplacement, IVisualElemMemberProvider visualElemMemberProvider, Guid guidOwningObject, ITypeNode typeNode, long lTypeNodeId, ITypeNodeTree typeNodeTree);
    }
    #endregion

    #region IConfigurationDialog
    [ReleasedInterface]
    public interface IConfigurationDialog : IDisposable
    {
        DialogResult ShowDialogAndStorePosition();

        DialogResult ShowDialogAndStorePosition(IWin32Window owner);
    }
    #endregion

    #region IConfigurationDialog2
    [ReleasedInterface]
    public interface IConfigurationDialog2 : IConfigurationDialog
    {
        ITraceMgrPacket ModifiedPacket { get; }
    }
    #endregion

    #region IComplexElementVariableListProvider
    /// <summary>
    /// This interface should be implemented by <see cref="IVisualElem"/> which shows complex element inputs
    /// defined in an external file
    /// </summary>
    [ReleasedInterface]
    public interface IComplexElementVariableListProvider
    {
        /// <summary>
        /// returns the list of variables used in the underlying definition file
        /// </summary>
        string[] VariableList {get;}
    }
    #endregion

    #region IComplexElementInitializationProvider
    /// <summary>
    /// This interface should be implemented by complex types which need to
    /// provide initialization code for themselfes in the <c>pre_send_to_target</c> method
    /// </summary>
    [ReleasedInterface]
    public interface IComplexElementInitializationProvider
    {
        /// <summary>
        /// Initializes the <see cref="IComplexElementInitializationProvider"/> object
        /// </summary>
        /// <param name="moVisu">
        /// The visu object containing the complex element
        /// </param>
        /// <param name="elem">
        /// The visu element containing the complex element
        /// </param>
        /// <param name="initData">
        /// Additional initialization data, can be used in order to store additional information for generating
        /// the implementation
        /// </param>
        /// <param name="stFbName">
        /// The name of the element which will be initialized
        /// </param>
        /// <param name="bImplicit">
        /// Should the element generate the code as implicit init functions, i.e. in an additional method, 
        /// or should it generate the code into the main <c>pre_send_to_target</c> method
        /// </param>
        /// <remarks>
        /// This method is called once for each instance of the implementing class before the 
        /// other methods are called. Depending on the value of <paramref name="bImplicit"/>
        /// either <see cref="GenerateInitFbDeclaration"/>, <see cref="GenerateInitFbInitializeDeclaration"/> 
        /// and <see cref="GenerateInitFbInitializeImplementation"/> or <see cref="GenerateInitFbDeclaration"/> 
        /// are called around <see cref="GenerateInitFbInitializeImplementation"/>. 
        /// </remarks>
        void Initialize(IMetaObject moVisu, IVisualElem elem, object initData, string stFbName, bool bImplicit);
    
        /// <summary>
        /// This method is called, when it is necessary to generate code, 
        /// which will be visible within the POU.
        /// </summary>
        /// <returns>
        /// The code declaring the variables which are used to initialize the implementing element
        /// </returns>
        /// <remarks>
        /// This method could also be called in the <c>pre_send_to_target</c> method, e.g.
        /// for generating local constants
        /// </remarks>
        string GenerateInitFbDeclaration();

        /// <summary>
        /// This method is called, when it is necessary to generate code 
        /// the location of which is determined by call context.
        /// </summary>
        /// <param name="stMethodName">
        /// The name of the method, which will be generated for initializing the element
        /// </param>
        /// <param name="bImplicit">
        /// If <see cref="bImplicit"/> is <c>true</c> the code which will be generated by 
        /// the method <see cref="GenerateInitFbInitializeImplementation"/> will be located 
        /// in an own method
        /// </param>
        /// <remarks>
        /// This method should generate the declaration header for the method where <see cref="GenerateInitFbInitializeImplementation"/> 
        /// will generate the body into, if <paramref name="bImplicit"/> is <c>true</c>. If <paramref name="bImplicit"/>
        /// is set to <c>false</c> this method should return an empty string as the code will be generated in the 
        /// <c>pre_send_to_target</c> method.
        /// </remarks>
        string GenerateInitFbInitializeDeclaration(string stMethodName, bool bImplicit);

        /// <summary>
        /// This method is called, when it is necessary to generate code, 
        /// the location of which is determined by call context.
        /// </summary>
        /// <param name="stMethodName">
        /// The name of the method, which will be generated for initializing the element
        /// </param>
        /// <param name="bImplicit">
        /// If <see cref="bImplicit"/> is <c>true</c> the code which will be generated 
        /// will be located in an own method
        /// </param>
        /// <returns>
        /// The code initializing the elements for the <c>pre_send_to_target</c> method, 
        /// if <paramref name="bImplicit"/> is set to <c>false</c>. If <paramref name="bImplicit"/> 
        /// is set to <c>true</c> this method will generate the body of the method which method was 
        /// generated by calling <see cref="GenerateInitFbInitializeDeclaration"/> before.
        /// in the <c>pre_send_to_target</c> method
        /// </returns>
        /// <note type="implement">
        /// The method should call the member function <c>Initialize</c> instead of calling 
        /// <c>fb_init</c> directly in order to make sure that already initialized instances 
        /// will not be initialized twice by a call <c>init_all_fb</c>
        /// </note>
        string GenerateInitFbInitializeImplementation(string stMethodName, bool bImplicit);
    }
    #endregion

    #region IComplexElementInitializationProvider2
    /// <summary>
    /// interface for <see cref="IComplexElementInitializationProvider"/>
    /// A class implementing this interface declares that it wants to be informed
    /// about the source position to which its intialization code is written to.
    /// </summary>
	[ReleasedInterface]
    public interface IComplexElementInitializationProvider2 : IComplexElementInitializationProvider
	{
        /// <summary>
        /// This method is called if the initialization source position is determined.
        /// </summary>
        /// <param name="lPosition">
        /// The source position
        /// </param>
        /// <note type="implement">
        /// This method can be used to implement the navigation function for complex elements 
        /// with members (e.g. Trend).
        /// </note>
        void SetSourcePosition(long lPosition);
	}
	#endregion

	#region IBasicTypeNode
	/// <summary>
    /// Defines the interface of a basic type.
    /// A basic type is used for connecting a property of visualization element 
    /// with a variable or an expression.
	/// </summary>
    [ReleasedInterface]
    public interface IBasicTypeNode : ITypeNode
	{
        /// <summary>
        /// Event handler method for the value content type node.
        /// If a type node represents a variable or a constant, the value content must be created by this method.
        /// A variable or constant can have an expression connected. If an expression is  
        /// connected, the value content must not be created directly. If the BasicTypeNode accepts expressions (AcceptsExpression is true), 
        /// a ValueContent will be created automatically.
        /// </summary>
        void CreateValueContent();

        /// <summary>
        /// Specifies if an expression is allowed.
        /// </summary>
        /// <returns>
        /// true, if an expression can be used, false otherwise.
        /// </returns>
        bool AcceptsExpression {get;}

        /// <summary>
        /// Value symbols for enumerations.
        /// </summary>
        /// <returns>
        /// Array of string size of the enum type has.
        /// </returns>
		[Obsolete("This property has been replaced by IBasicTypeNode3.EnumInfo")]
		string[] EnumValues {get;}

        /// <summary>
        /// Set or read values from a visualization element.
        /// </summary>
        object Value {get;set;}
    }
	#endregion
	#region IBasicTypeNode2
	/// <summary>
	/// Extends IBasicTypeNode
	/// </summary>
    [ReleasedInterface]
    public interface IBasicTypeNode2 : IBasicTypeNode
	{
        /// <summary>
		/// Specifies different options for basic type nodes.
		/// </summary>
        BasicTypeNodeFlags Flags { get; }

		/// <summary>
        /// Checks if a set flag is present.
		/// </summary>
        /// <param name="flag">Flag to test.</param>
		/// <returns>true if the <paramref name="flag"/> is set; false otherwise</returns>
		bool HasFlag(BasicTypeNodeFlags flag);
	}
	#endregion
    #region IBasicTypeNode3
    /// <summary>
    /// Extends IBasicTypeNode2
    /// </summary>
    [ReleasedInterface]
    public interface IBasicTypeNode3 : IBasicTypeNode2
    {
        /// <summary>
        /// Returns information about enum values.
        /// </summary>
        /// <returns>
        /// IEnumValueInformation, if this interface is implemented the value that are supported by the enum
        /// otherwise <code>null</code> is returned
        /// </returns>
        IEnumValueInformation EnumInfo { get; }
    }
    #endregion
	#region IArrayTypeNode
	/// <summary>
    /// This interface provides a property which can be used in order to get detailed 
    /// information about the array which is described by this type node.
	/// </summary>
    [ReleasedInterface]
    public interface IArrayTypeNode : ITypeNode
	{
        /// <summary>
        /// The lower bound
        /// </summary>
        int LowerBound { get;}

        /// <summary>
        /// The upper bound
        /// </summary>
        int UpperBound { get;}
	}
	#endregion
	#region IDynamicArrayNode
	/// <summary>
    /// Defines the interface of a dynamic array with a counter.
	///	
	/// Usage:
    /// Add children to this node by calling AddChild() or AddChildren(int).
	/// Add a basic node containing the counter by setting the FChildCounter property.
    /// Use RemoveChild(int) to remove children from this array.
	/// </summary>
    [ReleasedInterface]
    public interface IDynamicArrayNode : ITypeNode
	{
		/// <summary>
        /// Adds a child to this array
		/// </summary>
        void AddChild();

		/// <summary>
		/// Adds children to this array
		/// </summary>
        /// <param name="iCount">Number of children which should be added</param>
        void AddChildren(int iCount);

		/// <summary>
        /// Removes an item from the children collection
		/// </summary>
		/// <param name="iNumber">the number of the child which should be removed</param>
        void RemoveChild(int iNumber);

		/// <summary>
        /// Child containing the counter
		/// </summary>
        IBasicTypeNode CounterNode {get;set;}
	}
	#endregion
	#region ITypeNode
	/// <summary>
	/// Describes the type of a visualization element's property. 
	/// It is used to interconnect a property to a variable or an expression.
	/// </summary>
    public partial interface ITypeNode : System.Collections.IEnumerable
	{
    }
	#endregion

    #region IVisualElemMemberProvider
    /// <summary>
    /// Allows a type node and its variable symbol in the SymbolTable to access 
    /// a visualization element's property.
    /// An TypeNode must not directly access the visualization element.
	///	
    /// Because a TypeNode object can be initialized once and used for several instances of the visualization element it represents, there is no unambiguous mapping 
    /// between a given typenode and a varible to the elements in the visualization object symbol table. Therefore a basic type node cannot be initialized with 
    /// the variable symbol it is bound to and cannot register as a visualization element member with symbol table.
	/// A visualization element, therefore, sets itself as TypeNodeProvider to the TypeNode.
    /// </summary>
    public partial interface IVisualElemMemberProvider
    {
        /// <summary>
        /// This method returns an object which can be unsed for navigation.
        /// </summary>
        /// <param name="identifier">
        ///  The member's name
        /// </param>
        /// <param name="typeClass">
        ///  The type of the member
        /// </param>
        /// <returns>
        /// The corresponding object
        /// </returns>
        object GetObjectForNavigation(string identifier, TypeClass typeClass);

        /// <summary>
        /// The in-/output source position of an owning visu element changes when adding/removing 
        /// elements to/from its member collection or when changing the bit offset of a bool variable. 
        /// The visu element invalidates the variable references of its possessed 
        /// VisuCommand object, if any. It doesn't regenerate the reference. 
        /// </summary>
        void InvalidateVarCommand();

        /// <summary>
        /// Forces regeneration of the VisuCommandList by the owning visu element.
        /// </summary>
        void GenerateVisuCommandList();

        /// <summary>
        /// Returns the VisuCommands for a BasicTypeNode.
        /// </summary>
        /// <returns>
        /// Contains a list of VisuCommand if the owning visu element has no valid one.
        /// Contains the valid list of VisuCommand as long as the owning visu element has one.
        /// returns null else.
        /// </returns>
        IVisuCommandList GetVisuCommandList();

        /// <summary>
        /// Performs a check if a property of medium connected Visualization elements has   
        /// to be updated after a change of this visualization element's property.
        /// </summary>
        /// <param name="identifier">
        ///  The member's name
        /// </param>
        void Invalidate(string identifier);

        /// <summary>
        /// Used to get a property from a visualization element.
        /// </summary>
        /// <remarks>
        /// If a visu element owns a complex input/output the visualization element should return the corresponding 
        /// <see cref="IComplexInputsProvider"/>.
        /// </remarks>
        /// <param name="identifier">
        ///  The member's name
        /// </param>
        /// <returns>
        /// A property value 
        /// </returns>
        object GetProperty(string identifier);

        /// <summary>
        /// This method calls the corresponding set method of the element with given identifier/>.
        /// </summary>
        /// <param name="identifier">
        ///  The member's name
        /// </param>
        /// <param name="value">
        ///  The new value of the member
        /// </param>
		void SetProperty(string identifier, object value);

        /// <summary>
        /// This method returns the PropertyViewNode of the member with the given identifier
        /// </summary>
        /// <param name="identifier">
        ///  The member's name
        /// </param>
        /// <returns>
        /// The corresponding PropertyViewNode
        /// </returns>
        PropertyViewNode GetPropertyViewNode(string identifier);

        /// <summary>
        /// Called by the TypeNode before the value changes. Used to manipulate the value 
		/// before it is fetched by the TypeNode.
        /// </summary>
        /// <param name="identifier">
        ///  The member's name
        /// </param>
        /// <param name="oldValue">
        /// The old value of the member
        /// </param>
        /// <param name="newValue">
        /// The new value of the member
        /// </param>
        void OnValueChanging(string identifier, ref object oldValue, ref object newValue);

        /// <summary>
        /// Informs the visu element, if an expression is connected to this property. 
        /// </summary>
        /// <param name="identifier">
        ///  The member's name
        /// </param>
        /// <param name="expressionExist">
        /// is True if an expression is connected
        /// </param>
        void OnExpressionExist(string identifier, bool expressionExist);

        ///<summary>
        /// Set the real source position of a variable reference
        ///</summary>
        void SetSourcePosition(long lOffset, long lLength);
    }
	#endregion
    #region IVisualElemMemberProvider2
    /// <summary>
    /// A visualization element that implements this interface must 
    /// be recognized by a visu editor object.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider2 : IVisualElemMemberProvider
    {
        /// <summary>
        /// This functions extends a typenode found in the visu list structures by 
        /// additional information read from the current values of struct variables
        /// accessable via online connection
        /// </summary>
        /// <param name="typenV">
        /// The type node stored in a visu list element
        /// </param>
        int IntegrateTypeNodeUpOnActiveObject(ITypeNode typeNodeV, IVisualElem visuElement);

        /// <summary>
		/// This functions returns a list of enum values to a typenode found in the visu list structures.
		/// If there are graphical bits for a special value this are stored inside of the array for this value too.
        /// </summary>
        /// <param name="typenV">
        /// Visu list type node for which the value list has to be returned
        /// </param>
        /// <param name="pstrValueList">
		/// Return value contains an array of structures returned as strings
        /// </param>
        /// <param name="readAttrib">
        /// Determination of the Attributes to be read, or was gets to be read
        /// </param>
        /// <param name="pVisuList">
        /// Optional visu list element for reading the values from active course
        /// </param>
        int GetValueList(ITypeNode typeNodeV, out string[] strValueList, VisuMemberAttribute readAttrib, IVisualElem visuElement);

        /// <summary>
		/// This functions returns for a bit pattern contained in typenV the correct color
		/// from the simulation.
        /// </summary>
        /// <param name="typenV">
        /// Visu list type node for which the value list has to be returned
        /// </param>
        /// <param name="pdwVisuColor">
		/// return variable contains the visu color extracted from the property, 
        /// </param>
        /// <param name="uiColorAttrib">
        /// Determination of the Attributes to be read, or was gets to be read
        /// </param>
        /// <param name="pVisuList">
        /// Visu list element for reading the values from active course
        /// </param>
        int GetColorForBitmapFromSimulation(ITypeNode typeNodeV, IVisualElem visuElement, out FrameLib.VisuColor visuColor, VisuMemberAttribute readAttrib);

        /// <summary>
        /// The ApplicationObject for this visualibration object
        /// </summary>
        /// <returns>The ApplicationObject</returns>
        IMetaObject GetApplicationObject();

        /// <summary>
        /// returns the visustyle object used in online debugging
        /// </summary>
        /// <returns></returns>
        IActiveObject GetVisuStyle();

        /// <summary>
        /// Evaluates a value on active course
        /// </summary>
        /// <param name="typenV">
        /// The type node of the value
        /// </param>
        /// <param name="value">
        /// The current value
        /// </param>
        int GetValueOnActiveCourse(ITypeNode typeNodeV, out object value, VisuMemberAttribute readAttribute, IVisualElem visuElement);
    }
    #endregion
    #region IVisualElemMemberProvider3
    /// <summary>
	/// A visualization element that implements this interface must 
    /// be recognized by a visu editor object.
	/// This interface is a update to IVisualElemMemberProvider2
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider3 : IVisualElemMemberProvider2
    {
        ITypeNodeTree ExtendTreeWithOnlineData(IVisualElem visuElemOfProvider, ITypeNodeTree typeNodeTree, bool fRestore);
        int GetValueList(ITypeNode typeNodeV, out string[] strValueList, out uint[] uiValueList, VisuMemberAttribute readAttrib, IVisualElem visuElement);
    }
    #endregion
    #region IVisualElemMemberProvider4
    /// <summary>
    /// This interface extends the <see cref="IVisualElemMemberProvider3"/> interface
    /// by a method which marks the visu list as modified such that changes in the 
    /// TypeNodes or the TypeNodeTrees are saved when saving the visu.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider4 : IVisualElemMemberProvider3
    {
        /// <summary>
        /// Forces the visu list to be marked as modified
        /// </summary>
        void MarkAsModified();
    }
    #endregion
    #region IVisualElemMemberProvider5
    /// <summary>
    /// This interface extends the <see cref="IVisualElemMemberProvider4"/> interface
    /// by methods that can be used to select an item in a declaration and to check whether 
    /// an IO-mapping object exists for the visu object.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider5 : IVisualElemMemberProvider4
    {
        /// <summary>
        /// Determines and selects an item in a declaration depending on the given element's properties.
        /// </summary>
        /// <param name="elem">Element containing the property to link to the found declaration.</param>
        /// <param name="identifier">Identifier of the property to link to the found declaration.</param>
        /// <returns>True if the declaration was found and selected, false otherwise.</returns>
        bool SelectElementInDeclaration(IVisualElem elem, string identifier);

        /// <summary>
        /// Whether an IO-mapping object exists for the visu object.
        /// </summary>
        /// <returns>True if an IO-mapping exists, false otherwise.</returns>
        bool HasIOMappingObject();
    }
    #endregion
    #region IVisualElemMemberProvider6
    /// <summary>
    /// This interface extends the <see cref="IVisualElemMemberProvider5"/> interface
    /// by a method checking whether the declaration of the visu list is visible.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider6 : IVisualElemMemberProvider5
    {
        /// <summary>
        /// Checks whether the declaration of the visulist is visible or not.
        /// </summary>
        /// <returns>True if the declaration is visulist, false otherwise.</returns>
        bool IsDeclarationVisible();
    }
    #endregion
    #region IVisualElemMemberProvider7
    /// <summary>
    /// This interface extends the <see cref="IVisualElemMemberProvider6"/> interface
    /// by a method collecting as much information about the given visu element as possible in order 
    /// to report a syntax error to this object in this interface member provider's visu list.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider7 : IVisualElemMemberProvider6
    {
        /// <summary>
        /// Reports a syntax error to the visu list of the visu element's visu object.
        /// </summary>
        /// <param name="elem">
        /// Visu element raising the error
        /// </param>
        /// <param name="source">
        /// Source code processed by the compiler
        /// </param>
        /// <param name="starterror">
        /// Error code
        /// </param>
        /// <param name="position">
        /// Error position
        /// </param>
        /// <param name="errorlength">
        /// Length of affected error source
        /// </param>
        /// <param name="aInsert">
        /// Optional string arguments to build error message
        /// </param>
        /// <returns>
        /// 0 if the error has been reported, a non-zero value otherwise.
        /// </returns>
        int ReportSyntaxError(IVisualElem elem, string source, int starterror, UInt32 position, int errorlength, string[] aInsert);
    }
    #endregion
    #region IVisualElemMemberProvider8
    /// <summary>
    /// This interface extends the <see cref="IVisualElemMemberProvider7"/> interface
    /// by a method that returns the model version of the application containing the given visu element.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider8 : IVisualElemMemberProvider7
    {
        /// <summary>
        /// Get the model version of the application containing the visu element.
        /// </summary>
        /// <param name="elem">
        /// visu element containing by its visu object whose model version is to be determined
        /// </param>
        /// <param name="uiModelVersion">
        /// receives the model version of the application containing the visu element
        /// </param>
        /// <returns>
        /// 0 if the model version has been found, a non-zero value otherwise
        /// </returns>
        int GetModelVersion(IVisualElem elem, out uint uiModelVersion);
    }
    #endregion
    #region IVisualElemMemberProvider9
    /// <summary>
    /// This interface extends the <see cref="IVisualElemMemberProvider8"/> interface
    /// by a method that returns the graphical device used by the given visu element's visu object.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberProvider9 : IVisualElemMemberProvider8
    {
        /// <summary>
        /// Get the graphical device used by the given visu element's visu object.
        /// </summary>
        /// <param name="visuElement">
        /// visu element whose visu object is checked
        /// </param>
        /// <returns>
        /// The graphical device used by the given visu element's visu object
        /// </returns>
        IGraphicDeviceInstance GetGraphicDeviceInstance(IVisualElem visuElement);
    }
    #endregion
    #region IVisualElemMemberInitializer
    /// <summary>
    /// The VisualElemMemberInitializer typically uses this interface to initialize a
    /// newly created VisuTree element.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberInitializer
    {
        /// <summary>
        /// Initializes a visualization element. 
		/// The strict order of initialization calls of the VisualElemMemberInitializer object is:
        /// 1. SetVisuElement(visuElement);
        /// 2. TypeNodeTrees to visualization element with InitVisuElemMember for each ypeNodeTree
        /// 2. and, finally: SetTypeNodeTrees
        /// Every time a new TypeNodeTree will be initialized with all its TypeNodes, the TypeNodeTree
        /// calls internaly EndOfInit when the initialization is completed.
        /// After all TypeNodeTrees are initialized, the visualistion element class calls SetTypeNodeTrees,
        /// which stores all new TypeNodes from the root objects of the collection inside a visualisation
        /// element object.
        /// </summary>
        /// <param name="visuElement">
        ///  The visualization element an TypeNodeTree will be connected to.
        /// </param>
        /// <param name="identifier">
        ///  Identifier.
        /// </param>
        /// <param name="typeClass">
        ///  Type of a visualization element.
        /// </param>
        void InitVisuElemMember(IVisualElem visuElement, string identifier, TypeClass typeClass, bool useAsShortcut, bool hasVariableShortCuts);

        /// <summary>
        /// Prepares vis element for TypeNodeTree to use normalized name for variable comparisons which needs to be set with the TypeNodeTree when SetTypeNodeTrees is called
        /// </summary>
        /// <param name="visuElement">Visu element to be prepared</param>
        void PrepareForNormalizedTypeNodeTree(IVisualElem visuElement);

        /// <summary>
        /// Sets a reference and ensures synchronization between the tree root object and the visualization element.
        /// </summary>
        /// <param name="visuElement">
        /// The visualization element associated with the tree.
        /// </param>
        /// <param name="typeNodeTree">
        /// The typeNodeTree the visualization element will get a reference to through its property value.
        /// </param>
        void SetTypeNodeTrees(TypeNodeTree typeNodeTree);
    }
    #endregion
	#region IVisualElemMemberInitializer2
	/// <summary>
	/// Inherits from IVisualElemMemberInitializer. Also provides a method for adding other TypeNodeTrees to a visualization element.
	/// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberInitializer2 : IVisualElemMemberInitializer
	{
		/// <summary>
        /// Adds tree to the visual element delivered by SetVisualElem and overrides SetTypeNodeTrees
		/// </summary>
        /// <param name="tree">TypeNodeTree to add to the visualElement</param>
        void AddTypeNodeTree(TypeNodeTree tree, IVisualElem visuElem);
	}
    #endregion
    #region IVisualElemMemberInitializer3
    /// <summary>
    /// This interface extends the <see cref="IVisualElemMemberInitializer2"/> interface
    /// by a method that returns whether to add new TypeNodeTrees unconditionally
    /// rather than merging them with existing ones.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemMemberInitializer3 : IVisualElemMemberInitializer2
    {
        /// <summary>
        /// Informs whether to add new TypeNodeTrees unconditionally rather merging them with existing ones.
        /// </summary>
        /// <returns>
        /// True if new TypeNodeTrees are to be added unconditionally, false otherwise.
        /// </returns>
        bool IsTypeNodeTreeUnconditionalAdditionMode();
    }
    #endregion

    #region IDragDropHandler
    /// <summary>
    /// Interface to provide an optional drag-drop handler which is called in <c>DragEnter</c>, <c>DragOver</c> and <c>DragDrop</c>
    /// of the visu grapheditor.
    /// </summary>
    [ReleasedInterface]
    public interface IDragDropHandler
    {
        /// <summary>
        /// Called in the <c>DragDrop</c> method of the visu grapheditor.
        /// </summary>
        /// <param name="editor">Grapheditor provided by argument sender of DragDrop method</param>
        /// <param name="elem">visu element to be dropped</param>
        /// <param name="stVariable">An filtered variable name which depends of the current variable selection filter setting.
        /// You have to correct validity of the name while returning this name.</param>
        /// <returns>Optinally the visu element which has to be dropped may be return instead of adding it from the grapheditor.
        /// Typically you should create the visu element here. If null is returned The grapheditor will create the right visu element</returns>
        IUndoableAction HandleDropped(IEditorView editor, IVisualElem elem, string stVariable);
    }
	#endregion
    #region IEditorPositionCalculator
    [ReleasedInterface]
    public interface IEditorPositionCalculator
    {
        EEditorPosition CalculateEditorPosition(EEditorPosition editorPosition, int iVariableIndex);

        EEditorPosition DetermineEditorPosition(EEditorPosition position, out int iVariableIndex);
    }
    #endregion
	#region IDynamicEnumMemberVisibilityChecker
    /// <summary>
    /// Provides a method for checking visibility of a member
    /// </summary>
    [ReleasedInterface]
    public interface IDynamicEnumMemberVisibilityChecker
	{
		/// <summary>
        /// Initialisation method for visibility checker object
		/// </summary>
        /// <param name="iProjectHandle">
        /// The project handle of the project containing the visu element and its visu object
        /// </param>
        /// <param name="gdVisu">
        /// Guid for the visu object containing the visu element
        /// </param>
        /// <param name="visualElem">
        /// The visu element containing the property the visibility of the enum member of which 
        /// shall be determined.
        /// </param>
        /// <param name="typeNodeTree">
        /// The type node tree containing the property the visibility of the enum member of which 
        /// shall be determined.
        /// </param>
        void Initialize(int iProjectHandle, Guid gdVisu, IVisualElem visualElem, ITypeNodeTree typeNodeTree);

		/// <summary>
		/// Checks if the given enum member shall be visible
		/// </summary>
        /// <param name="stVisibleIfAttributeValue">
        /// The current value of the member attribute <c>visiblif</c> of the enum member
        /// </param>
		/// <returns>
        /// <c>true</c>, if the enum member shall be visible, <c>false</c> otherwise
        /// </returns>
        bool IsVisible(string stVisibleIfAttributeValue);
	}
	#endregion
	#region IApplicationConfigurationEvaluator
    /// <summary>
    /// The application configuration evaluator interface
    /// </summary>
    [ReleasedInterface]
    public interface IApplicationConfigurationEvaluator
    {
        /// <summary>
		/// Checks the data containing application of a visu element.
		/// </summary>
		/// <param name="visuElem">An visu element</param>
        /// <returns>The data containing application in case of string based interface, null if there is no data containing application.</returns>
        string GetDataContainingApplication(IVisualElem visuElem);

        /// <summary>
		/// Checks the data containing application of a visu element.
		/// </summary>
		/// <param name="moVisu">The visu object</param>
		/// <param name="visuElem">An visu element</param>
        /// <returns>The data containing application.</returns>
        IMetaObjectStub GetDataContainingApplication(IMetaObject moVisu, IVisualElem visuElem);
    }
	#endregion
	#region IAlarmTableComplexElementDelegate
	/// <summary>
	/// Delegate providing the configuration of an alarm table element
	/// </summary>
    [ReleasedInterface]
    public interface IAlarmTableComplexElementDelegate
    {
		/// <summary>
		/// Intialize the delegate object.
		/// </summary>
		/// <param name="visualElem">The visualization element.</param>
        void Initialize(IVisualElem visualElem);

		/// <summary>
		/// Get the value of visu element member FromPriority.
		/// </summary>
		/// <returns>The priority.</returns>
        byte GetPriorityFrom();

		/// <summary>
		/// Get the value of visu element member ToPriority.
		/// </summary>
		/// <returns>The priority.</returns>
        byte GetPriorityTo();

		/// <summary>
        /// Get the alarm groups.
		/// </summary>
		/// <returns>A string containing a comma separated list if all group names.</returns>
        string GetAlarmGroups();

		/// <summary>
        /// Get the alarm classes.
		/// </summary>
		/// <returns>A string containing a comma separated list if all class names.</returns>
        string GetAlarmClasses();

		/// <summary>
        /// Get the filter criterion.
		/// </summary>
		/// <returns></returns>
        string GetFilterCriterion();

		/// <summary>
		/// Get the application, which contains the alarm configuration.
		/// </summary>
		/// <returns>The application, which contains the alarm configuration.</returns>
        IMetaObjectStub GetApplication(Guid gdApplication, int iProjectHandle);

		/// <summary>
		/// Get the 'All' value from table configuration dialog.
		/// </summary>
		/// <returns>The value of 'All'.</returns>
        string GetAllValue();
    }
    #endregion
    #region IAlarmTableComplexElementDelegate2
    /// <summary>
    /// Interface extends <see cref="IAlarmTableComplexElementDelegate" />.
    /// </summary>
    [ReleasedInterface]
    public interface IAlarmTableComplexElementDelegate2 : IAlarmTableComplexElementDelegate
    {
        int GetMaximumNumberOfVisibleRows();
    }
    #endregion
    #region IAlarmTableComplexElementDelegate3
    /// <summary>
    /// Interface extends <see cref="IAlarmTableComplexElementDelegate2" />.
    /// </summary>
    [ReleasedInterface]
    public interface IAlarmTableComplexElementDelegate3 : IAlarmTableComplexElementDelegate2
    {
        /// <summary>
        /// Returns a string identifying the application containing the alarm configuration to be used
        /// which has been selected on the Properties page of this alarm table.
        /// </summary>
        string GetAlarmConfigurationContainingApplication();

        /// <summary>
        /// Returns a reference to the application containing the alarm configuration to be used
        /// which has been selected on the Properties page of this alarm table.
        /// </summary>
        IMetaObjectStub GetAlarmConfigurationContainingApplication(IMetaObject moVisu);
    }
    #endregion

    #region IAdditionalFontStyle
    /// <summary>
    /// The IAdditionalFontStyle interface.
    /// </summary>
    [ReleasedInterface]
    public interface IAdditionalFontStyle
    {
        FontStyleFlags AdditionalFontStyle { get; set; }
    }
    #endregion

	#region IArrayVariableDescription
    /// <summary>
    /// This interface gives access to information about data arrays in order to show the Array dialog box.
    /// </summary>
    [ReleasedInterface]
    public interface IArrayVariableDescription
    {
        /// <summary>
        /// Gives access to an array of <see cref="IArrayBoundDescription"/> the interface pointers 
        /// point to.
        /// </summary>
        IArrayBoundDescription[] ArrayBounds { get; }

        /// <summary>
        /// Gets or sets the type of the data array to be mapped
        /// </summary>
        string DataArrayType { get; set; }

        /// <summary>
        /// Gets or sets the number of columns in the array
        /// </summary>
        /// <remarks>
        /// -1 for arrays with one dimension
        /// </remarks>
        int ColumnCount { get; set; }

        /// <summary>
        /// Gets or sets the number of rows in the array
        /// </summary>
        /// <remarks>
        /// -1 for arrays with one dimension
        /// </remarks>
        int RowCount { get; set; }

        /// <summary>
        /// Gets or sets the index of the first column in the array
        /// </summary>
        /// <remarks>
        /// -1 for arrays with one dimension
        /// </remarks>
        int FirstColumnIndex { get; set; }

        /// <summary>
        /// Gets or sets the index of the first row in the array
        /// </summary>
        /// <remarks>
        /// -1 for arrays with one dimension
        /// </remarks>
        int FirstRowIndex { get; set; }

        /// <summary>
        /// Gets a value indicating whether the array is defined by a data type
        /// </summary>
        bool HasBaseType { get; }

        /// <summary>
        /// Gets the names of the defined columns
        /// </summary>
        string[] ColumnNames { get; }

        /// <summary>
        /// Gets the type of the defined columns
        /// </summary>
        TypeClass[] ColumnTypes { get; }

        /// <summary>
        /// Checks, if only the row size or index has changed comparing <paramref name="other"/> from this array variable description.
        /// </summary>
        /// <param name="other">The other array variable description.</param>
        /// <returns>True, if the only the row size or index has changed, otherwise <b>False</b></returns>
        bool HasOnlyRowChanged(IArrayVariableDescription other);

        /// <summary>
        /// Determine the type of the array.
        /// </summary>
        /// <returns>The type of the array. For given type <b>ArrayTypeUndefined</b>.</returns>
        /// <exception cref="InvalidCastException">If the array has no valid data type</exception>
        EArrayType ArrayType { get; }
    }
    #endregion
    #region IArrayBoundDescription
    /// <summary>
    /// Interface for array information
    /// </summary>
    [ReleasedInterface]
    public interface IArrayBoundDescription
    {
        /// <summary>
        /// Identifier name of bound variable. Is null if bounds is constant
        /// </summary>
        /// <remarks>For array sizes specified with variables this is the variable name.</remarks>
        /// <remarks>For default array sizes specified with constant numbers this is null.</remarks>
        string BoundIdentifier { get; }

        /// <summary>
        /// Bound value
        /// </summary>
        /// <remarks>For array sizes specified with variables this is the actual value.</remarks>
        /// <remarks>For default array sizes specified with constant numbers this is the constant number.</remarks>
        int BoundValue { get; }
    }
    #endregion
    #region IArrayBoundDescription2
    /// <summary>
    /// This interface is an extension of the <see cref="IArrayBoundDescription"/> interface for array information
    /// </summary>
    /// <remarks>
    /// This interface is an extension of the <see cref="IArrayBoundDescription"/> interface for array information.
    /// In this interface a property is added, which allows the clients to distinct between variables for the upper
    /// and lower bound of an array and the default values of 0 for the lower bound and -1 for the upper bound.
    /// </remarks>
    [ReleasedInterface]
    public interface IArrayBoundDescription2 : IArrayBoundDescription
    {
        /// <summary>
        /// Gets a value indicating whether the bound is defined by a variable instead of being
        /// one of the default values
        /// </summary>
        /// <remarks>
        /// Returns <b>true</b>, if the bound is defined by a variable
        /// </remarks>
        bool IsVariableBound { get; }
    }
    #endregion
    #region IArrayDeclaration
    /// <summary>
    /// Describes the declaration of an array
    /// </summary>
    [ReleasedInterface]
    public interface IArrayDeclaration
    {
        string BaseType { get; }
        int LowerBound { get; }
        int UpperBound { get; }
    }
    #endregion
    #region IArrayInfoUpdater
    [ReleasedInterface]
    public interface IArrayInfoUpdater
    {
        bool IsToUpdateForWrongBorders(IVisualElemMemberProvider visualElemMemberProvider, int projectHandle, Guid objectGuid);

        bool UpdateArrayVarInfo(IVisualElemMemberProvider visualElemMemberProvider, int projectHandle, Guid objectGuid);
    }
    #endregion

    #region IAppearanceSettings
    /// <summary>
    /// Interface for the appearance settings
    /// </summary>
    [ReleasedInterface]
    public interface IAppearanceSettings : IGenericObject
    {
        /// <summary>
        /// The time axis settings.
        /// </summary>
        IAxisSettings TimeAxis { get; set; }
        
        /// <summary>
        /// The common Y axis settings
        /// </summary>
        IAxisSettings YAxisCommon { get; set; }

        /// <summary>
        /// The diagram settings
        /// </summary>
        IDiagramSettings Diagram { get; set; }
    }
    #endregion
    #region IBackgroundSettings
    /// <summary>
    /// The IBackgroundSettings interface.
    /// </summary>
    [ReleasedInterface]
    public interface IBackgroundSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether a background bitmap should be used.
        /// </summary>
        bool UseBackgroundBitmap { get; set; }

        /// <summary>
        /// Gets or sets the id of the background bitmap.
        /// </summary>
        string BackgroundBitmapId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a background color should be used.
        /// </summary>
        bool UseBackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        int BackgroundColor { get;set; }
    }
    #endregion
    #region IBackgroundSettings2
    /// <summary>
    /// Interface to access additional background settings <para/>
    /// This interface extends <see cref="IBackgroundSettings" />.<para/>
    /// </summary>
    [ReleasedInterface]
    public interface IBackgroundSettings2 : IBackgroundSettings
    {
        /// <summary>
        /// A storable class storing the name of a predefined style color or <code>null</code> for no style
        /// </summary>
        object NamedBackgroundColor { get; set; }

        /// <summary>
        /// Defines if the background is colored by a gradient
        /// </summary>
        bool UseBackgroundGradient { get; set; }

        /// <summary>
        /// The gradient with which the background is to be colored
        /// </summary>
        GradientView BackgroundGradient { get; set; }
    }
    #endregion

    #region IAxisSettings
    /// <summary>
    /// Interface to access axis objects
    /// </summary>
    [ReleasedInterface]
    public interface IAxisSettings : IGenericObject
    {
        /// <summary>
        /// Gets or sets the mode of the current axis
        /// </summary>
        EAxisScaleMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the min value of the current axis
        /// </summary>
        double MinVal { get; set; }

        /// <summary>
        /// Gets or sets the max value of the current axis
        /// </summary>
        double MaxVal { get; set; }

        /// <summary>
        /// Gets or sets the range of the current axis
        /// </summary>
        double Range { get; set; }

        /// <summary>
        /// Gets or sets if the description will be drawn
        /// </summary>
        bool DrawDescription { get; set; }

        /// <summary>
        /// Gets or sets the description of the current axis
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the color of the current axis
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Gets or sets the font 
        /// </summary>
        IFontDesc Font { get; set; }

        /// <summary>
        /// Gets or sets if the grid lines are visible
        /// </summary>
        bool DrawGrid { get; set; }

        /// <summary>
        /// Gets or sets the grid color
        /// </summary>
        Color GridColor { get; set; }
    }
    #endregion
    #region IAxisSettings2
    /// <summary>
    /// Interface extent for IAxisSettings.<para/>
    /// Provide additional members for fixdistance ticks of an axis
    /// </summary>
    [ReleasedInterface]
    public interface IAxisSettings2 : IAxisSettings
    {
        /// <summary>
        /// True, if fixing of the tick's distance is enabled for labeling and grid drawing
        /// </summary>
        bool TickMarkFixedSpacing { get; set; }

        /// <summary>
        /// A fixed distance value for multitude ticks with sub division
        /// </summary>
        double TickMarkFixedDistance { get; set; }

        /// <summary>
        /// A fixed value for sub divisions to be aligned between two main ticks
        /// </summary>
        int TickMarkFixedSubdivisions { get; set; }
    }
    #endregion
    #region IAxisSettings3
    /// <summary>
    /// Interface to access additional properties of an axis for using predefined axis styles.<para/>
    /// This interface extends <see cref="IAxisSettings2" />.<para/>
    /// </summary>
    [ReleasedInterface]
    public interface IAxisSettings3 : IAxisSettings2
    {
        /// <summary>
        /// Gets or sets the colors of the grid axes. <para/>
        /// Can contain a self defined color name or a style color name. <para/>
        /// StyleColors are defined at the color tab in the visual style settings. <para/>
        /// For removing a style color from the element, set the member to null.<para/>
        /// <para/>
        /// This members works in conjunction with the GridColor member from the base interface <see cref="IAxisSettings2" />. Setting the
        /// GridColor also sets this TemplateGridColor member to null. And reverse: setting TemplateGridColor also sets the GridColor with 
        /// the right style color from the IVisuStyle. Howewer, typically both values have to be set to the same color (e.g. component property editor).
        /// </summary>
        INamedStyleColor GridStyleColor { get; set; }

        /// <summary>
        /// Gets or sets the description font of the axes. <para/>
        /// Can contain a self defined font name or a style font name. <para/>
        /// StyleFont are defined at the color tab in the visual style settings. <para/>
        /// To remove a style font name from the element, set the member to null.<para/>
        /// <para/>
        /// This members works in conjunction with the Font member from the base interface <see cref="IAxisSettings2" />. Setting the
        /// GridColor also sets this TemplateGridColor member to null. And reverse: setting TemplateGridColor also sets the GridColor with 
        /// the right style color from the IVisuStyle. Howewer, typically both values have to be set to the same color (e.g. component property editor).
        /// </summary>
        INamedFontDescription StyleFont { get; set; }
    }
    #endregion
    #region IAxisSettings4
    /// <summary>
    /// Interface to access additional properties of an axis for using predefined axis styles.<para/>
    /// This interface extends <see cref="IAxisSettings3" />.<para/>
    /// </summary>
    [ReleasedInterface]
    public interface IAxisSettings4 : IAxisSettings3
    {
        /// <summary>
        /// Gets or sets the colors of the axes. <para/>
        /// Can contain a self defined color name or a style color name. <para/>
        /// StyleColors are defined at the color tab in the visual style settings. <para/>
        /// To remove a style color from the element, set the member to null.<para/>
        /// <para/>
        /// This members works in conjunction with the GridColor member from the base interface <see cref="IAxisSettings2" />. Set the
        /// GridColor to the style color named in this TemplateAxisColor member.
        /// </summary>
        INamedStyleColor AxisStyleColor { get; set; }
    }
    #endregion

    #region IDiagramSettings
    /// <summary>
    /// Interface to access the diagram settings
    /// </summary>
    [ReleasedInterface]
    public interface IDiagramSettings : IGenericObject
    {
        /// <summary>
        /// Gets or sets the background color of the diagram
        /// </summary>
        Color BgColor { get; set; }
    }
    #endregion
    #region IDiagramSettings2
    /// <summary>
    /// Extends the IDiagramSettings.
    /// </summary>
    [ReleasedInterface]
    public interface IDiagramSettings2 : IDiagramSettings
    {
        /// <summary>
        /// True if BgColor is enabled.
        /// </summary>
        bool UseBgColor { get; set; }
    }
    #endregion
    #region IDiagramSettings3
    /// <summary>
    /// Interface to access additional properties of a diagram for using predefined diagram styles.<para/>
    /// This interface extends <see cref="IDiagramSettings2" />.<para/>
    /// </summary>
    [ReleasedInterface]
    public interface IDiagramSettings3 : IDiagramSettings2
    {
        /// <summary>
        /// Gets or sets the background colors of the diagram. <para/>
        /// Can contain a self defined color name or a style color name. <para/>
        /// StyleColors are defined at the color tab in the visual style settings. <para/>
        /// To remove a style color from the element, set the member to null.<para/>
        /// <para/>
        /// This members works in conjunction with the BgColor base interface <see cref="IDiagramSettings2" />. Setting the
        /// BgColor to the right style color from the IVisuStyle.
        /// </summary>
        INamedStyleColor BgStyleColor { get; set; }
    }
    #endregion
    #region IDiagramSettings4
    /// <summary>
    /// Interface to access settings of the diagram settings
    /// </summary>
    [ReleasedInterface]
    public interface IDiagramSettings4 : IDiagramSettings3
    {
        /// <summary>
        /// Access to an array with additional Y-Axes to be shown
        /// </summary>
        IAxisSettings[] AdditionalYAxes { get; set; }

        /// <summary>
        /// DiagramBackground is for drawing a background on the empty diagram canvas
        /// </summary>
        EDiagramBackground DrawBackground { get; set; }
    }
    #endregion
    #region IDiagramSettings5
    /// <summary>
    /// Provides properties and methods to manage variable settings.
    /// </summary>
    [ReleasedInterface]
    public interface IDiagramSettings5 : IDiagramSettings4
	{
        /// <summary>
        /// Returns the VariableSettings of IDiagramSettings
        /// </summary>
		IList<ITrendVariableDisplayInfo> VariableSettings {get; }

        /// <summary>
        /// Adds or removes pens in the diagram to match the cross reference
        /// </summary>
        /// <param name="RefreshVariableSettings">current variable settings (e.g. from the TrendElementEdit dialog)</param>
		void RefreshVariableSettings(IList<ITrendVariableDisplayInfo> RefreshVariableSettings);
	}
    #endregion

	#region ICommonInputAssistantCategories
    /// <summary>
	/// This interface extends the <see cref="ICommonInputAssistantCategories" /> interface by
	/// an overload of the method <see cref="ICommonInputAssistantCategories.GetExpressionCategoriesWithContext" /> for the <see cref="TypeNodeInputAssistentHelper" /> class.
	/// <br />
	/// Examples
	/// <code>
	/// object Implementation;
	/// ErrorCode Result = EC_NotGenuine;
	/// ProjectManager.GetGlobalCategory(this.ProjectHandle, TransMode.GenuineCA, ref _typeGuid, ref Implementation, out Result);
	/// ICommonInputAssistantCategories AssistantCategories = Implementation as ICommonInputAssistantCategories
	/// if (AssistantCategories != null)
	/// {
	///     // Call of an overload method
	///		AssistantCategories.GetExpressionCategoriesWithContext(this.iProjectHandle, this.gdObjectOrigin);
	/// }
	/// </code>
	/// <br />
    /// Through <see cref="ICommonInputAssistantCategories.GetExpressionCategoriesWithContext(int, Guid)">GetExpressionCategoriesWithContext</see> method you have the ability to implements expression categories for the visu element special editors like 
    /// <see href="Module_ext:Platform_ext.chm::/ElreViaCoreIntTopics/IRuntimeEditor.html">IRuntimeEditor</see> or for 
    /// <see href="Module_ext:Connection_ext.chm::/topic_pp_softmotion_code-ref_prog_visu-typenodetree-cs-draft.htm">TypeNodeInputAssistentHelper</see> 
    /// (see the example <see href="Module_ext:Connection_ext.chm::/topic_pp_softmotion_code-ref_prog_visu-typenodetree-cs-draft.htm">MyClassVisuTypeNodeTree</see>).
	/// </summary>
    [ReleasedInterface]
    public interface ICommonInputAssistantCategories
	{
		/// <summary>
		/// Gets INputAssistantCategory interface objects with context. Context means: if the <paramref name="callingObject" /> parameter is not <see cref="Guid.Empty" />
		/// a handler is called, that determine all expression categories for the given visu element object.
		/// </summary>
		/// <param name="projectHandle">Current project handle.</param>
		/// <param name="callingObject">Is the visu element <see cref="Guid" />. Typically <c>_moVisu.Guid</c> if is not the <see cref="Guid.Empty" /> constant expression is disabled for the given object.</param>
		/// <returns></returns>
        IInputAssistantCategory[] GetExpressionCategoriesWithContext(int projectHandle, Guid callingObject);
	}
	#endregion

    #region IActionFactoryAdditional
    /// <summary>
    /// This interface defines optional interface methods for action factories of visu elements. 
    /// </summary>
    /// <remarks>
    /// Visu elements reside in .vis files. They outlive individual versions of ElreVia and provide a description 
    /// how to instantiate a flyweight object of a visu element and provide input and output properties to 
    /// the visu editor. The action factory is also instantiated as a flyweight object and shares the lifetime of the 
    /// visu element. 
    /// The visu element, the action factory is defined for, and the MetaObject the visu object is associated with, is not 
    /// capable by themselfes of providing a link to interfaces which outlive a single version of ElreVia. But plugins 
    /// can use for such a purpose the implementation of the actionfactory in its same role as flyweight object 
    /// containing all state information about the visu element. In order to link the actionfactory to the right object,
    /// the implementation of <see cref="IActionFactoryAdditional"/> in conjunction with the richter implementation of 
    /// <see cref="IActionFactoryAdditional2"/> in <see cref="_3S.ElreVia.VisuElems.EditorCoreAddon"/> are used.
    /// </remarks>
    [ReleasedInterface]
    public interface IActionFactoryAdditional
    {
        /// <summary>
        /// This method is called by the visu editor when a new visu element is created for every 
        /// action factory.
        /// </summary>
        void SetObjectGuid(Guid objGuid);
    }
    #endregion
    #region IActionFactoryAdditional2
    /// <summary>
    /// This interface defines optional interface methods for action factories of visu elements. 
    /// </summary>
    /// <remarks>
    /// See the documentation of <see cref="IActionFactoryAdditional"/>.
    /// </remarks>
    [ReleasedInterface]
    public interface IActionFactoryAdditional2 : IActionFactoryAdditional
    {
        /// <summary>
        /// This method is called by the editor for every flyweight object after the 
        /// object guid was set.
        /// </summary>
        void SetObjectAsMetaObject(IMetaObject MetaObject);
    }
    #endregion

    #region IVisualElemCreatorInternal
    /// <summary>
    /// Interface identifier for CreateNewElement() method of HMIElementFactory class
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemCreatorInternal : IVisualElemCreator
    {
        /// <summary>
        /// Name of an anchored element
        /// </summary>
        string AttachedElementInstanceName { get; set; }
    }
    #endregion
    #region IVisualElemCreatorInternal2
    /// <summary>
    /// Interface identifier for CreateNewElement() method of HMIElementFactory class after migrating 2.4 to 3.4
    /// </summary>
    /// <remarks>
    /// The migration function for element factories must be clear, therefore a base interface introduced
    /// </remarks>
    [ReleasedInterface]
    public interface IVisualElemCreatorInternal2 : IVisualElemCreatorInternal
    {
    }
    #endregion

    #region IElementConverter
    /// <summary>
    /// This interface should be implemented by elements which need special conversion support 
    /// when resulting visu objects are reloaded with the new 3.4 visualization framework.
    /// </summary>
	[ReleasedInterface]
    public interface IElementConverter
    {
        /// <summary>
        /// This method should be called by the callers of the conversion method in order 
        /// to replace the copy of the visu element which was created as in stub visu element 
        /// in the first place with the a new visu element of the right type and with a proper 
        /// visu grapheditor objects.
        /// </summary>
        /// <param name="moVisu">
        /// The visu object the visu element belonges to
        /// </param>
        /// <param name="visualElemList">
		/// The visu list in which the copied visu element will be replaced by the new one
        /// </param>
        IUndoableAction ReplaceElements(IMetaObject moVisu, IVisualElemList visualElemList);
    }
    #endregion

}
