using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Holds target constraint names
	/// </summary>
	/// <remarks>Target constraint names currently include:<br/> 
	/// - <see cref="RotateInteriorBy"/><br/> 
	/// - <see cref="TargetFonts"/><br/> 
	/// - <see cref="TargetColors"/><br/> 
	/// - <see cref="SupportGradientFill"/><br/> 
	/// - <see cref="SupportButtonImagePosition"/><br/> 
	/// - <see cref="SupportSemiTransparentDrawing"/><br/> 
	/// - <see cref="SupportRealPaintCommands"/>.</remarks>
	[ReleasedClass]
	public static class TargetConstraintNames
	{
		/// <summary>
		/// "RotateInteriorBy", constraint non only to rotate a rectangle or ellipse (i.e. simple path) but to rotate characters
		/// </summary>
		public const string RotateInteriorBy = "RotateInteriorBy";

		/// <summary>
		/// "TargetFonts", constraint to draw defined fonts
		/// </summary>
		public const string TargetFonts = "TargetFonts";

		/// <summary>
		/// "TargetColors", constraint to draw defined colors
		/// </summary>
		public const string TargetColors = "TargetColors";

		/// <summary>
		/// "SupportGradientFill", constraint to draw GradientFill
		/// </summary>
		public const string SupportGradientFill = "SupportGradientFill";

		/// <summary>
		/// "SupportButtonImagePosition", constraint to draw ButtonImagePosition(ButtonAlignContent); requires "TargetFonts"
		/// </summary>
		public const string SupportButtonImagePosition = "SupportButtonImagePosition";

		/// <summary>
		/// "SupportSemiTransparentDrawing", constraint to draw all over shapes, which are going to paint semitransparent 
		/// </summary>
		public const string SupportSemiTransparentDrawing = "SupportSemiTransparentDrawing";

		/// <summary>
		/// "SupportRealPaintCommands", constraint for paint preview
		/// </summary>
		public const string SupportRealPaintCommands = "SupportRealPaintCommands";
	}

	/// <summary>
	/// Holds target constraint names
	/// </summary>
	/// <remarks>Target constraint names currently include:<br/> 
	/// - <see cref="TargetvisualizationAntialiasingPerSingleElement"/>.</remarks>
	[ReleasedClass]
	public static class TargetConstraintNames2
	{
		/// <summary>
		/// "TargetvisualizationAntialiasingPerSingleElement", constraint in case of per elemment 
		/// antialiasing is supported
		/// </summary>
		public const string TargetvisualizationAntialiasingPerSingleElement = "TargetvisualizationAntialiasingPerSingleElement";
	}

	/// <summary>
	/// Holds target constraint names
	/// </summary>
	/// <remarks>Target constraint names currently include:<br/> 
	/// - <see cref="RotateInteriorBy"/><br/> 
	/// - <see cref="TargetFonts"/><br/> 
	/// - <see cref="TargetColors"/><br/> 
	/// - <see cref="SupportGradientFill"/><br/> 
	/// - <see cref="SupportButtonImagePosition"/><br/> 
	/// - <see cref="SupportSemiTransparentDrawing"/><br/> 
	/// - <see cref="SupportRealPaintCommands"/><br/> 
	/// - <see cref="TargetvisualizationAntialiasingPerSingleElement"/><br/> 
	/// - <see cref="ConfigurableRoundRectRadius"/>.</remarks>
	public enum TargetConstraintNamesEnum
	{
		[ReleasedEnumMember]
		RotateInteriorBy,
		[ReleasedEnumMember]
		TargetFonts,
		[ReleasedEnumMember]
		TargetColors,
		[ReleasedEnumMember]
		SupportGradientFill,
		[ReleasedEnumMember] 
		SupportButtonImagePosition,
		[ReleasedEnumMember]
		SupportSemiTransparentDrawing,
		[ReleasedEnumMember]
		SupportRealPaintCommands,
		[ReleasedEnumMember]
		TargetvisualizationAntialiasingPerSingleElement,
		[ReleasedEnumMember]
		ConfigurableRoundRectRadius
	}
}
