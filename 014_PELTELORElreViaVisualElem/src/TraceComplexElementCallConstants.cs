using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Contains constant values for Trace ComplexElementCall.
	/// </summary>
	[ReleasedClass]
	public static class TraceComplexElementCallConstants
	{
		/// <summary>
		/// Method to initialize trace, must be called at startup.
		/// </summary>
		public const int INITIALIZE = 0;

		/// <summary>
		/// Method to update trace during each progress loop.
		/// </summary>
		public const int UPDATE = 1;

		/// <summary>
		/// Method to reset the trigger.
		/// </summary>
		public const int RESET_TRIGGER = 2;

		/// <summary>
		/// Methods to get info about variables to be traced.
		/// </summary>
		/// <remarks>Constants currently include:<BR/>  
		/// - GET_VARIABLE_NAME<BR/>  
		/// - GET_VARIABLE_VALUE  
		/// - GET_VARIABLE_VALUES  
		/// - GET_VARIABLES</remarks>
		public const int GET_VARIABLE_NAME = 4;
		/// <summary>
		/// See <see cref="GET_VARIABLE_NAME"/>.
		/// </summary>
		public const int GET_VARIABLE_VALUE = 5;
		/// <summary>
		/// See <see cref="GET_VARIABLE_NAME"/>.
		/// </summary>
		public const int GET_VARIABLE_VALUES = 11;
		/// <summary>
		/// See <see cref="GET_VARIABLE_NAME"/>.
		/// </summary>
		public const int GET_VARIABLES = 12;

		/// <summary>
		/// Methods to start/stop tracing.
		/// </summary>
		/// <remarks>Constants currently include:<BR/>  
		/// - START_TRACE<BR/>  
		/// - STOP_TRACE  </remarks>
		public const int START_TRACE = 6;
		/// <summary>
		/// See <see cref="START_TRACE"/>.
		/// </summary>
		public const int STOP_TRACE = 7;

		/// <summary>
		/// Methods to save and load last trace in xml file.
		/// </summary>
		/// <remarks>Constants currently include:<BR/>  
		/// - SAVE_TRACE<BR/>  
		/// - LOAD_TRACE </remarks>
		public const int SAVE_TRACE = 8;
		/// <summary>
		/// See <see cref="SAVE_TRACE"/>.
		/// </summary>
		public const int LOAD_TRACE = 9;

		/// <summary>
		/// Method to display date time of current time limit and measuring hand position
		/// </summary>
		public const int GET_STRING_MEASURER = 10;

		/// <summary>
		/// Method to retrieve maximum limit for horizontal scroller
		/// </summary>
		public const int GET_MAXIMUM_TIMESTAMP_RANGE = 13;
	}

	/// <summary>
	/// Methods to display additional information.
	/// </summary>
	/// <remarks>Constants currently include:<BR/>  
	/// - GET_TOOLTIP_VARIABLE</remarks>
	[ReleasedClass]
	public static class TraceComplexElementCallConstants2
	{
		/// <summary>
		/// Method to display a tooltip with the absolute measured time and the selected variables with its current value
		/// </summary>
		public const int GET_TOOLTIP_VARIABLE = 14;
	}

	/// <summary>
	/// Methods to display additional information and control of trigger.
	/// </summary>
	/// <remarks>Constants currently include:<BR/>  
	/// - IS_VARIABLE_VISIBLE<BR/>  
	/// - ENABLE_MONITORING</remarks>
	[ReleasedClass]
	public static class TraceComplexElementCallConstants3
	{
		/// <summary>
		/// Method to control visibility of a variable
		/// </summary>
		public const int IS_VARIABLE_VISIBLE = 15;

		/// <summary>
		/// Method to enable monitoring
		/// </summary>
		public const int ENABLE_MONITORING = 16;
	}

	/// <summary>
	/// Methods to control several backend events and styling.
	/// </summary>
	/// <remarks>Constants currently include:<BR/> 
	/// - SET_ACTIVE_Y_AXIS<BR/>  
	/// - SET_STYLE_COLORS</remarks>
	[ReleasedClass]
	public static class TraceComplexElementCallConstants4
	{
		/// <summary>
		/// Method to set the active y axis
		/// </summary>
		public const int SET_ACTIVE_Y_AXIS = 17;

		/// <summary>
		/// Method to set the style colors
		/// </summary>
		public const int SET_STYLE_COLORS = 18;
	}
}
