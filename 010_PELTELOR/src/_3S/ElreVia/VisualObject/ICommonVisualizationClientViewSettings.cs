using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Interface for scaling options settings
    /// </summary>
    [ReleasedInterface]
    public interface ICommonVisualizationClientViewSettings
    {
        /// <summary>Property start visualization
        /// </summary>
        string StartVisu
        {
            get;
        }
    }

    /// <summary>Interface for scaling options settings
    /// </summary>
    [ReleasedInterface]
    public interface ICommonVisualizationClientViewSettings2 : ICommonVisualizationClientViewSettings
    {
        /// <summary>Property for anti aliasing
        /// </summary>
        bool AntiAliasing
        {
            get;
            set;
        }
    }

    /// <summary>Interface for scaling options settings
    /// </summary>
    [ReleasedInterface]
    public interface ICommonVisualizationClientViewSettings3 : ICommonVisualizationClientViewSettings2
    {
        /// <summary>Property for startvisu
        /// </summary>
        new string StartVisu
        {
            get;
            set;
        }

        /// <summary>Property best fit
        /// </summary>
        bool BestFit
        {
            get;
            set;
        }

    }

    /// <summary>Interface for scaling options settings
    /// </summary>
    [ReleasedInterface]
    public interface ICommonVisualizationClientViewSettings4 : ICommonVisualizationClientViewSettings3
    {
        /// <summary>Property for scaling options
        /// </summary>
        bool ScaleTypeIsotropic
        {
            get;
            set;
        }
    }

    /// <summary>Interface for scaling options settings
    /// </summary>
    [ReleasedInterface]
    public interface ICommonVisualizationClientViewSettings5 : ICommonVisualizationClientViewSettings4
    {
        /// <summary>Property if scaling options should be used for dialogs
        /// </summary>
        bool UseScalingOptionsForDialogs
        {
            get;
            set;
        }
    }
}
