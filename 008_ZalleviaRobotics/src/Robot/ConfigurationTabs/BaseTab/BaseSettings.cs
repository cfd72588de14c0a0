/*
 * Stores the robot base offset as three translations and three rotations, and renders it as one
 * line of PLC structured text. Each value starts from a constant in Common and is marked for
 * serialization under its own property name and for deep duplication. ToGVLCode writes TranslateX,
 * TranslateY and TranslateZ as X, Y and Z, and RotateZ, RotateY and RotateZStroke as A, B and C.
 * The formatting goes through Common.FormatPlcSTCodeIgnoreCulture.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.BaseTab
{
    [TypeGuid("{96467F77-A8AF-4F18-8213-7AEAFCC7BCD4}")]
    [StorageVersion("0.0.0.1")]
    public class BaseSettings : GenericObject2, IBaseSettings
    {
        #region Properties

        [DefaultSerialization("TranslateX")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double TranslateX { get; set; } = Common.TRANSLATE_X_DEFAULT;

        [DefaultSerialization("TranslateY")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double TranslateY { get; set; } = Common.TRANSLATE_Y_DEFAULT;

        [DefaultSerialization("TranslateZ")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double TranslateZ { get; set; } = Common.TRANSLATE_Z_DEFAULT;

        [DefaultSerialization("RotateZ")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RotateZ { get; set; } = Common.ROTATE_Z_DEFAULT;

        [DefaultSerialization("RotateY")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RotateY { get; set; } = Common.ROTATE_Y_DEFAULT;

        [DefaultSerialization("RotateZStroke")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RotateZStroke { get; set; } = Common.ROTATE_Z_STROKE_DEFAULT;
        #endregion Properties
        #region Methods
        public string ToGVLCode()
        {
            // The leading tab indents the assignment in the generated code. With every value at 0,
            // the result is a tab followed by MCSOffset := (X := 0, Y := 0, Z := 0, A := 0, B :=
            // 0, C := 0).
            return Common.FormatPlcSTCodeIgnoreCulture("\tMCSOffset := (X := {0}, Y := {1}, Z := {2}, A := {3}, B := {4}, C := {5})",
                TranslateX,                                                // X
                TranslateY,                                                // Y
                TranslateZ,                                                // Z
                RotateZ,                                                   // A
                RotateY,                                                   // B
                RotateZStroke);                                            // C
        }
        #endregion Methods
    }
}
