/*
 * Defines the visual manager's view settings as a chain from IVisualManagerViewSettings to
 * IVisualManagerViewSettings15, where each version inherits the one before it and adds a few
 * properties, mostly read-write. The base version holds the start visualization, client size and
 * buffer sizes. Later versions add target and PLC flags, style, a client limit, language, dialog
 * names, and touch, drawing, keyboard and positioning options.
 * IVisualManagerViewSettingsUpdateAfterObjectCreated stands outside the chain and takes a project
 * handle and the visual manager object's guid. Code holding an earlier version must test for a
 * later one before using its members.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Settings specifically for the view/visualization properties
	/// </summary>	
    [ReleasedInterface]
	public interface IVisualManagerViewSettings
	{
		string StartVisu { get; set; }
		bool OpenTargetvisu { get; set; }
		bool BestFit { get; set; }
		VisualClientSizeMode ClientSizeMode { get; set; }
		Size ClientSize { get; set; }
		bool ExtendedSettings { get; set; }
		/// <summary>
		/// Both buffer sizes are plain int values, and the interface sets no unit or range for
		/// either of them.
		/// </summary>
		int PaintBufferSize { get; set; }
		int MemoryBufferSize { get; set; }		
	}


    [ReleasedInterface]
    public interface IVisualManagerViewSettingsUpdateAfterObjectCreated
    {
        void UpdateAfterCreation(int nProjectHandle, Guid guidVisualManagerObject);
    }

	
    [ReleasedInterface]
	public interface IVisualManagerViewSettings2 : IVisualManagerViewSettings
	{
        /// <summary>
        /// This property is get-only, unlike most members of the chain, so callers can read whether
        /// the feature is supported but cannot change it through this interface.
        /// </summary>
        bool SupportsVisualizationInPlc { get; }

        /// <summary>
        /// The Obsolete attribute is not marked as an error, so code that uses this property still
        /// compiles, with a warning; the message limits its use to compiler versions before 3.3.2
        /// or to compatibility cases.
        /// </summary>
        [Obsolete("This property is obsolete. Call only for compilerversions before 3.3.2 or for compatibility reasons")]
        bool InternalVisualization { get; set; }		

		bool SupportsTargetvisualization { get; }		
	}


    [ReleasedInterface]
    public interface IVisualManagerViewSettings3 : IVisualManagerViewSettings2
    {
        bool UseCurrentVisuGlobally { get; set; }
    }


    [ReleasedInterface]
    public interface IVisualManagerViewSettings4 : IVisualManagerViewSettings3
    {
        bool TransferFilesToPlc { get; set; }        
    }


    [ReleasedInterface]
    public interface IVisualManagerViewSettings5 : IVisualManagerViewSettings4
    {
        /// <summary>
		/// Gets/sets the visualization style of the visualization/target visualization
		/// while visualization runs.
		/// Visualization style is supported since compiler version 3.0.9
		/// </summary>
		string VisualizationStyle { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings6 : IVisualManagerViewSettings5
    {
        int MaxNumOfClients { get; set; }
    }
	
    [ReleasedInterface]
    public interface IVisualManagerViewSettings7 : IVisualManagerViewSettings6
    {
        string Language { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings8 : IVisualManagerViewSettings7
    {
        string NumpadDialog { get; set; }
        string KeypadDialog { get; set; }
        string InputWithLimitsDialog { get; set; }
        bool UseInputWithLimits { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings9 : IVisualManagerViewSettings8
    {
        bool TouchHandlingActive { get; set; }        
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings10 : IVisualManagerViewSettings9
    {
        bool SemiTransparentDrawingActive { get; set; }
        bool UpdateColorvariablesAfterActivationDone { get; set; }
        bool TransferSvgAndConvertedImages { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings11 : IVisualManagerViewSettings10
    {
        string LoginDialog { get; set; }
        string ChangePasswordDialog { get; set; }
        string ChangeConfigDialog { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings12 : IVisualManagerViewSettings11
    {
        bool UseStandardKeyboardHandling { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings13 : IVisualManagerViewSettings12
    {
        bool PaintDeactiveElementsGrayedOut { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings14 : IVisualManagerViewSettings13
    {
        GlobalOpenNumpadKeypadType GlobalOpenNumpadKeypadType { get; set; }
        /// <summary>
        /// PositionX and PositionY are strings rather than numbers, so any numeric meaning is left
        /// to the code that reads them.
        /// </summary>
        string PositionX { get; set; }
        string PositionY { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerViewSettings15 : IVisualManagerViewSettings14
    {
        bool UseBackgroundForModalDialog { get; set; }
        /// <summary>
        /// The interface gives no unit for AnimationDuration.
        /// </summary>
        int AnimationDuration { get; set; }
    }
}
