/*
 * Creates the FTL projects container that RobotObjectHandleFactory adds under each new robot handle.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zallevia.Robotics.FTLProjectsContainer
{
    [TypeGuid(ClassGuid)]
    public class FTLProjectsContainerObjectFactory : IObjectFactory
    {
        public const string ClassGuid = "{44A299CB-E504-424B-9EA7-B0FF38C53FA9}";

        public Guid Namespace => Common.GUID_POU_NAMESPACE;

        public string Name => FTLProjectsContainerObject.DefaultName;

        public string Description => Name;

        public Icon SmallIcon => Resources.Resources.ftl_projects;

        public Icon LargeIcon => Resources.Resources.ftl_projects;

        public Control WizardPage => null;

        public Control ObjectNameControl => null;

        public string ObjectBaseName => Name;

        public Type ObjectType => typeof(FTLProjectsContainerObject);

        public Type[] EmbeddedObjectTypes => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            return FTLProjectsContainerObject.AcceptsParent(parentObject);
        }

        public IObject Create()
        {
            return new FTLProjectsContainerObject();
        }

        public IObject Create(string[] stBatchArguments)
        {
            return Create();
        }

        public void ObjectCreated(int projectHandle, Guid guidObject)
        {
        }
    }
}
