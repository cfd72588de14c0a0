/*
 * Registers how the object manager creates FTL project objects in the POU namespace. It supplies
 * the name, description, icons and a wizard page, and takes its parent check from
 * FTLProjectObject.AcceptsParent. Creation has two phases: Create returns a bare FTLProjectObject,
 * and after the manager has inserted it, ObjectCreated receives the project handle and the new
 * object's GUID and adds an FTLProjectVariablesObject beneath it. The batch Create overload opens
 * an online-modification window on the optional OnlineUIMgr, and ObjectCreated closes it, so the
 * project and its variables child are added inside that window.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using Zallevia.Robotics.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zallevia.Robotics.FTLProject
{
    /// <summary>
    /// FTL Project object factory.
    /// Describes how to create FTL Project object in the objects repository.
    /// </summary>
    [TypeGuid(ClassGuid)]
    public class FTLProjectObjectFactory : IObjectFactory
    {
        #region IObjectFactory Members
        /// <summary>
        /// Declared const so the same string can feed the TypeGuid attribute above.
        /// </summary>
        public const string ClassGuid = "{796DAFDE-A5CF-49C9-BB85-7E95D5FC1644}";

        // Which namespace does this type's objects belong to?
        public Guid Namespace => Common.GUID_POU_NAMESPACE;

        // The object's default name.
        public string Name => FTLProjectObject.DefaultName;

        public string Description => Resources.Resources.FTLProjectObjectDescription;

        public Icon SmallIcon => Resources.Resources.ftl_project;

        public Icon LargeIcon => Resources.Resources.ftl_project;

        /// <summary>
        /// One wizard page instance lives as long as the factory, and ObjectNameControl hands out
        /// its name control, so both properties refer to the same page.
        /// </summary>
        public Control WizardPage => _wizardPage;

        public Control ObjectNameControl => _wizardPage.NameControl;

        public string ObjectBaseName => Name;

        public Type ObjectType => typeof(FTLProjectObject);

        public Type[] EmbeddedObjectTypes => null;

        public bool AcceptsParentObject(IObject parentObject)
        {
            return FTLProjectObject.AcceptsParent(parentObject);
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

            return new FTLProjectObject();
        }

        /// <summary>
        /// Runs after the new project is already in the repository, which is why its GUID can serve
        /// as the parent of the variables object.
        /// </summary>
        public void ObjectCreated(int projectHandle, Guid guidObject)
        {
            CreateProjectVariablesObject(projectHandle, guidObject);
            
            APEnvironment.OnlineUIMgr?.EndAllowOnlineModification();
        }

        private void CreateProjectVariablesObject(int projectHandle, Guid parentObjectGuid)
	    {
			FTLProjectVariablesObject projectVariablesObject = new FTLProjectVariablesObject();
			if (null == projectVariablesObject)
				throw new NullReferenceException(Resources.Resources.Error_CouldNotCreate_Message + " " + nameof(IFTLProjectVariablesObject));
			// The shared variables start empty, the same initial content a new program object
			// gets.
			projectVariablesObject.Variables = string.Empty;
	
			// Add the sub object to the parent object - make no calls to an editor!
			APEnvironment.ObjectMgr.AddObject(projectHandle, parentObjectGuid, Guid.NewGuid(), projectVariablesObject,
					FTLProjectVariablesObject.DefaultName, 0);
	    }
        #endregion

        private readonly FTLWizardPage _wizardPage = new FTLWizardPage();
    }
}
