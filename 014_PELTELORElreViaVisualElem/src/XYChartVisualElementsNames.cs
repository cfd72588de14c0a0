using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Contains known XY Chart element and entries names. 
	/// </summary>
	[ReleasedClass]
	public static class XYChartVisualElementsNames
	{
		/// <summary>
		/// The XY Chart element name.
		/// </summary>
		public const string ELEM_NAME = "XYChart";

		#region Legacy Element Properties
		/// <summary>
		/// Element XYChart
		/// </summary>
		public const string	STATIC_POSITION = "m_StaticPosition";
		#endregion

		#region Element and Object Properties

		/// <summary>
		/// The Color element property for the first color of the XY Chart background gradient color.
		/// </summary>
		public const string COLOR_BACKGROUND_FIRST = "Element-XYChart-Background-FirstColor";

		/// <summary>
		/// The default value in BGR values for COLOR_BACKGROUND_FIRST.
		/// </summary>
		public const UInt32 COLOR_BACKGROUND_FIRST_VALUE = 0xFFFFFFFF;

		/// <summary>
		/// The Color element property for the second color of the XY Chart background gradient color.
		/// </summary>
		public const string COLOR_BACKGROUND_SECOND = "Element-XYChart-Background-SecondColor";

		/// <summary>
		///The default value in BGR values for COLOR_BACKGROUND_SECOND. 
		/// </summary>
		public const UInt32 COLOR_BACKGROUND_SECOND_VALUE = 0xFFE6E6E6;

		/// <summary>
		/// The Color element property for the background of the X- and Y-Axis.
		/// </summary>
		public const string COLOR_AXIS_BACKGROUND = "Element-XYChart-Axis-Background-Color";

		/// <summary>
		/// The default value in BGR values for COLOR_AXIS_BACKGROUND. 
		/// </summary>
		public const UInt32 COLOR_AXIS_BACKGROUND_VALUE = 0xFFE6E6E6;

		/// <summary>
		/// The Color element property for the labels (Text of the values) of the X- and Y-Axis.
		/// </summary>
		public const string COLOR_AXIS_LABEL = "Element-XYChart-Axis-Label-Color";

		/// <summary>
		/// The default value in BGR values for COLOR_AXIS_LABEL.
		/// </summary>
		public const UInt32 COLOR_AXIS_LABEL_VALUE = 0xFF636363;

		/// <summary>
		/// The Color element property for main cursors of the XY Chart.
		/// </summary>
		public const string COLOR_MAIN_CURSOR = "Element-XYChart-Main-CursorColor";

		/// <summary>
		/// The default value in BGR values for COLOR_MAIN_CURSOR.
		/// </summary>
		public const UInt32 COLOR_MAIN_CURSOR_VALUE = 0xFF00F3FF;

		/// <summary>
		/// The Color element property for secondary cursors of the XY Chart.
		/// </summary>
		public const string COLOR_SECONDARY_CURSOR = "Element-XYChart-Secondary-CursorColor";

		/// <summary>
		/// The default value in BGR values for COLOR_SECONDARY_CURSOR.
		/// </summary>
		public const UInt32 COLOR_SECONDARY_CURSOR_VALUE = 0xFF0079FF;
		#endregion

		#region Legacy Predefined Colors
		/// <summary>
		/// Element XYChart
		/// Predefined Color: Element Base
		/// </summary>
		public const string COLOR_ELEMENT_BASE = "Element-Control-Color";

		/// <summary>
		/// The default value in BGR values for COLOR_ELEMENT_BASE.
		/// </summary>
		public const UInt32 COLOR_ELEMENT_BASE_VALUE = 0xFFCCCCCC;
		#endregion

		#region Legacy Font Names
		/// <summary>
		/// element XYChart
		/// font name for standard text (e.g. names of values ...)
		/// </summary>
		public const string FONT_STANDARD = "Font-Standard";		// Element XYChart
		#endregion
	}
}
