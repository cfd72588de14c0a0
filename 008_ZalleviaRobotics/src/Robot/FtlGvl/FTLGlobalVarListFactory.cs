/*
 * Object factory that creates new FTLGlobalVarList objects in the POU namespace and delegates the
 * check for an allowed parent to FTLGlobalVarList. Batch arguments and creation notifications are
 * ignored. The wizard page is one FTLWizardPage per factory instance, while GetWizardPage,
 * ObjectNameControl and the batch-argument conversion give nothing back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.Helper;

namespace Zallevia.Robotics.Robot.FtlGvl
{
    /// <summary>
    /// GUID: 46ED1888-08EF-46A8-9512-61C299550DF9
    /// </summary>
    [TypeGuid(FTLGlobalVarListFactory.Guid)]
    public class FTLGlobalVarListFactory : IObjectFactory3
    {
        /// <summary>
        /// The classes GUID.
        /// </summary>
        public const string Guid = "46ED1888-08EF-46A8-9512-61C299550DF9";
        /// <summary>
        /// Created once with the factory, so the WizardPage property always returns this same
        /// control.
        /// </summary>
        private readonly FTLWizardPage _wizardPage = new FTLWizardPage();

        public IObject Create()
        {
            return new FTLGlobalVarList();
        }
        
        /// <summary>
        /// The batch arguments are ignored; the object is the same as from the parameterless
        /// Create.
        /// </summary>
        public IObject Create(string[] stBatchArguments)
        {
            return Create();
        }

        public void ObjectCreated(int projectHandle, Guid guidObject)
        {
            return;
        }

        public void ObjectCreated(int projectHandle, Guid guidObject, string[] stsArguments)
        {
            return;
        }

        /// <summary>
        /// Whether a parent is accepted is decided entirely by FTLGlobalVarList.AcceptsParent.
        /// </summary>
        public bool AcceptsParentObject(IObject parentObject)
        {
            return FTLGlobalVarList.AcceptsParent(parentObject);
        }

        public Guid Namespace
        {
            get
            {
                return Common.GUID_POU_NAMESPACE;
            }
        }

        public string Name
        {
            get
            {
                return FTLGlobalVarList.DefaultName;
            }
        }

        public string Description
        {
            get
            {
                return "";
            }
        }

        public Icon SmallIcon
        {
            get
            {
                return new Icon(Resources.Resources.ftl_gvl, new Size(16, 16));
            }
        }

        public Icon LargeIcon
        {
            get
            {
                return SmallIcon;
            }
        }

        public Control WizardPage
        {
            get
            {
                return _wizardPage;
            }
        }

        /// <summary>
        /// Returns null, so this factory supplies no name control of its own.
        /// </summary>
        public Control ObjectNameControl => null;

        public string ObjectBaseName
        {
            get
            {
                return Name;
            }
        }

        public Type ObjectType => typeof(FTLGlobalVarList);

        public Type[] EmbeddedObjectTypes => null;

        public string[] CreateBatchArgumentsFromWizardPage(Control wizardPage)
        {
            return null;
        }

        public void AssignBatchArgumentsToWizardPage(Control wizardPage, string[] stsArguments) { }

        /// <summary>
        /// Returns null whatever the project or parent; only the WizardPage property supplies a
        /// page.
        /// </summary>
        public Control GetWizardPage(int projectHandle, Guid optParentObjectGuid)
        {
            return null;
        }
    }
}
