using System.Collections.Generic;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;

namespace Zallevia.Robotics
{
    /// <summary>
    /// A robot: an axis group with the robot's limits, base and tool settings, which puts its robot GVL into the language model.
    /// </summary>
    public interface IRobotObject : IAxisGroupObject2, IStructuredLanguageModelProvider, ICustomizedEditorViewFactorySelector
    {
        IKinematicsConfig MainKinematics { get; set; }

        ILimitSettings Limits { get; set; }

        IBaseSettings BaseSettings { get; set; }

        IToolSettings ToolSettings { get; set; }
    }

    /// <summary>
    /// The robot container under an application (holds the FTL GVL and the robot handles).
    /// </summary>
    public interface IRobotContainerObject : IObject
    {
    }

    /// <summary>
    /// The FTL global variable list of a robot container.
    /// </summary>
    public interface IFTLGlobalVarList : IObject
    {
        _3S.ElreVia.VarDeclObject.ITextVarDeclObject Interface { get; }
    }

    /// <summary>
    /// The folder of a robot that holds its FTL projects.
    /// </summary>
    public interface IFTLProjectContainerObject : IObject
    {
    }

    /// <summary>
    /// An FTL project (holds FTL programs and the project variables).
    /// </summary>
    public interface IFTLProjectObject : IObject
    {
    }

    /// <summary>
    /// The variables of an FTL project.
    /// </summary>
    public interface IFTLProjectVariablesObject : IObject
    {
        string Variables { get; set; }
    }

    /// <summary>
    /// An FTL program: its variables and its statements.
    /// </summary>
    public interface IFTLProgramObject : IObject
    {
        string Variables { get; set; }

        string Statements { get; set; }
    }

    /// <summary>
    /// Limits of a robot (speed, acceleration, jerk, reduced speeds, orientation and reposition mode) and its tool settings.
    /// </summary>
    public interface ILimitSettings
    {
        double LimitSpeed { get; set; }
        double MovementMaxSpeed { get; set; }
        double MovementMaxSpeedPTP { get; set; }
        double MovementMaxAcceleration { get; set; }
        double MovementMaxAccelerationPTP { get; set; }
        double MovementMaxJerk { get; set; }
        double MovementMaxJerkPTP { get; set; }
        double RepositioningMaxSpeed { get; set; }
        double RepositioningMaxSpeedPTP { get; set; }
        double RepositioningMaxAcceleration { get; set; }
        double RepositioningMaxAccelerationPTP { get; set; }
        double RepositioningMaxJerk { get; set; }
        double RepositioningMaxJerkPTP { get; set; }
        double JoggingMaxSpeed { get; set; }
        double JoggingMaxSpeedPTP { get; set; }
        double JoggingMaxAcceleration { get; set; }
        double JoggingMaxAccelerationPTP { get; set; }
        double JoggingMaxJerk { get; set; }
        double JoggingMaxJerkPTP { get; set; }
        List<IReducedAxisSpeedSettings> ReducedAxisSpeed { get; set; }
        string OrientationMode { get; set; }
        string RepositionMode { get; set; }
        IToolSettings ToolSettings { get; set; }

        string ToGVLCode();
    }

    /// <summary>
    /// The robot's base (MCS offset).
    /// </summary>
    public interface IBaseSettings
    {
        double TranslateX { get; set; }
        double TranslateY { get; set; }
        double TranslateZ { get; set; }
        double RotateZ { get; set; }
        double RotateY { get; set; }
        double RotateZStroke { get; set; }

        string ToGVLCode();
    }

    /// <summary>
    /// The robot's tool offset.
    /// </summary>
    public interface IToolSettings
    {
        double OffsetX { get; set; }
        double OffsetY { get; set; }
        double OffsetZ { get; set; }
        double OffsetC { get; set; }
    }

    /// <summary>
    /// The reduced speed of one axis.
    /// </summary>
    public interface IReducedAxisSpeedSettings
    {
        string AxisName { get; set; }
        bool IsEulerWrist { get; set; }
        double Value { get; set; }
    }

    /// <summary>
    /// Validation messages of a view model, one per property.
    /// </summary>
    public interface ICustomErrorMessages
    {
        Dictionary<string, string> ErrorMessages { get; set; }
    }
}
