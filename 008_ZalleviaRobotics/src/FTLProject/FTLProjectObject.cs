/*
 * An FTL project: the folder of FTL programs under a robot's FTL projects container. Its first child
 * is the project variables object that FTLProjectObjectFactory adds.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;

namespace Zallevia.Robotics.FTLProject
{
    [TypeGuid("{5A0C0E1B-6C2F-4C39-9B0E-2B51E5C4D7A1}")]
    [StorageVersion("1.0.0.0")]
    public class FTLProjectObject : GenericObjectBase, IFTLProjectObject
    {
        public static readonly string DefaultName = "FTLProject";

        protected override bool IsValidParent(IObject parentObject)
        {
            return AcceptsParent(parentObject);
        }

        protected override bool IsValidChild(Type childObjectType)
        {
            return typeof(IFTLProgramObject).IsAssignableFrom(childObjectType) || typeof(IFTLProjectVariablesObject).IsAssignableFrom(childObjectType);
        }

        public override bool CheckName(string stName)
        {
            return Common.IsValidName(stName);
        }

        public static bool AcceptsParent(IObject parentObject)
        {
            if (parentObject?.MetaObject?.SubObjectGuids != null && parentObject.MetaObject.SubObjectGuids.Length >= Common.MAX_PROJECTS)
                return false;

            return parentObject is IFTLProjectContainerObject;
        }
    }
}
