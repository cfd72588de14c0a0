/*
 * Gathers one packet's settings: its curves and axes, update mode, background, cursors, grid and
 * zero line. The second interface adds insert and remove by position for curves and axes, plus a
 * grid flag.
 */
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualElem
{
	[ReleasedInterface]
	public interface IXYChartPropertiesPacket
	{
		string PacketName{ get; set; }
		/// <summary>
		/// Curves and axes are exposed as arrays and are also changed through the Add and Remove
		/// methods below.
		/// </summary>
		IXYChartPropertiesCurve[] Curves{ get; set; }
		IXYChartPropertiesAxis[] Axes{ get; set; }

		// Update
		EXYUpdateType UpdateType{ get; set; }
		string VariableUpdate{ get; set; }
		string AutoUpdEnaVariable{ get; set; }
		
		// Background
		EXYBackgroundType BackgroundType{ get; set; }
		INamedStyleColor BackgroundStyleColor{ get; set; }
		int BackgroundAlphaColor{ get; set; }
		/// <summary>
		/// Second colour, beside BackgroundStyleColor, since the packet background type includes a
		/// two-gradient option.
		/// </summary>
		INamedStyleColor BackgroundStyleSecondColor{ get; set; }
		IXYGradientViewEx BackgroundGradient{ get; set; }
		//Hintergundbild
		string BackgroundImageID { get; set; }
		bool BackgroundUseImageTranspColor{ get; set; }
		INamedStyleColor BackgroundImageTranspColor { get; set; }
		/// <summary>
		/// Uses the same image style enum as axes, so both offer the four BIS_ options.
		/// </summary>
		EXYBackgroundImageStyle BackgroundImageStyle { get; set; }
		// cursor
		ECursorTypes MainCursorType{ get; set; }
		EPenStyle MainCursorLine{ get; set; }
		INamedStyleColor MainCursorStyleColor{ get; set; }
		string MainCursorPosVariable{ get; set; }
		string VariableElement{ get; set; }
		EPenStyle SecondCursorLine{ get; set; }
		INamedStyleColor SecondCursorStyleColor{ get; set; }
		// Grid
		EGridTypes GridType{ get; set; }
		EPenStyle GridLine{ get; set; }
		INamedStyleColor GridStyleColor{ get; set; }
		// Null line
		EZeroLineTypes ZeroType{ get; set; }
		EPenStyle ZeroLineStyle{ get; set; }
		byte ZeroLineWidth{ get; set; }
		INamedStyleColor ZeroStyleColor{ get; set; }

		/// <summary>
		/// These methods edit the curve and axis lists by object, and RemoveCurveAll and
		/// RemoveAxisAll empty them.
		/// </summary>
		void AddCurve(IXYChartPropertiesCurve  curve);
		void RemoveCurve(IXYChartPropertiesCurve  curve);
		void RemoveCurveAll();
		void AddAxis(IXYChartPropertiesAxis  axis);
		void RemoveAxis(IXYChartPropertiesAxis  axis);
		void RemoveAxisAll();
		bool IsErrorPresent();
		bool NewPacket{get;set;}
		IXYChartPropertiesPacket CloneInterface();

	}


	[ReleasedInterface]
	public interface IXYChartPropertiesPacket2 : IXYChartPropertiesPacket
	{
		/// <summary>
		/// Counterparts by position to the object-based add and remove methods of the base
		/// interface.
		/// </summary>
		void InsertCurve(int position, IXYChartPropertiesCurve curve);
		void RemoveCurve(int position);
		void InsertAxis(int position, IXYChartPropertiesAxis  axis);
		void RemoveAxis(int position);
		bool GridBack{ get; set; }
	}
}
