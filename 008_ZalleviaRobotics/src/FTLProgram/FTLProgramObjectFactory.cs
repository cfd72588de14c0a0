/*
 * Registers how FTL program objects are created in the POU namespace: default name, description,
 * icons, a wizard page for the name, and the parent check from FTLProgramObject.AcceptsParent.
 * That check limits programs to FTL projects below a sub-object count. Both Create overloads end
 * in the batch one, which opens an online-modification window on the optional OnlineUIMgr.
 * ObjectCreated, called once the new object is in the project, closes that window again.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zallevia.Robotics.FTLProgram
{
    /// <summary>
    /// FTL program object factory.
    /// Describes how to create FTL program objects in the objects repository.
    /// </summary>
    [TypeGuid(ClassGuid)]
    public class FTLProgramObjectFactory : IObjectFactory
    {
        #region IObjectFactory Members
        public const string ClassGuid = "{E7C6D6B1-DA14-4981-A8B9-B802750A5F56}";

        // Which namespace does this type's objects belong to?
        public Guid Namespace => Common.GUID_POU_NAMESPACE;

        // The object's default name.
        public string Name => FTLProgramObject.DefaultName;

        public string Description => Resources.Resources.FTLProgramObjectDescription;

        public Icon SmallIcon => new Icon(Resources.Resources.ftl_program, new Size(16, 16));

        public Icon LargeIcon => Resources.Resources.ftl_program;

        public Control WizardPage => _wizardPage;

        public Control ObjectNameControl => _wizardPage.NameControl;

        public string ObjectBaseName => Name;

        public Type ObjectType => typeof(FTLProgramObject);

        public Type[] EmbeddedObjectTypes => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            return FTLProgramObject.AcceptsParent(parentObject);
        }

        public IObject Create()
        {
            // Routing the parameterless call through the batch overload keeps every creation
            // inside the Begin/End online-modification pair.
            return Create(new string[0]);
        }

        public IObject Create(string[] stBatchArguments)
        {
            APEnvironment.OnlineUIMgr?.BeginAllowOnlineModification();

            return new FTLProgramObject();
        }

        public void ObjectCreated(int projectHandle, Guid guidObject)
        {
            APEnvironment.OnlineUIMgr?.EndAllowOnlineModification();
        }
        #endregion

        /// <summary>
        /// One wizard page serves both WizardPage and ObjectNameControl.
        /// </summary>
        private readonly FTLWizardPage _wizardPage = new FTLWizardPage();
    }
}
