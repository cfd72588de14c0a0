/*
 * The variables that all programs of an FTL project share (the PLC side keeps them in _globalvars.tid).
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;

namespace Zallevia.Robotics.FTLProject
{
    [TypeGuid("{8E3B7F64-1D2A-4F0B-A6C5-94E7D2B3C810}")]
    [StorageVersion("1.0.0.0")]
    public class FTLProjectVariablesObject : GenericObjectBase, IFTLProjectVariablesObject
    {
        public static readonly string DefaultName = "FTLProjectVariables";

        [DefaultDuplication(DuplicationMethod.Reference)]
        [DefaultSerialization("Variables")]
        [StorageVersion("1.0.0.0")]
        public string Variables { get; set; } = string.Empty;

        public override bool CanRename => false;

        protected override bool IsValidParent(IObject parentObject)
        {
            return parentObject is IFTLProjectObject;
        }

        protected override bool IsValidChild(Type childObjectType)
        {
            return false;
        }
    }
}
