/*
 * Registers the editor for any object type assignable to IFTLGlobalVarList and creates a new
 * FTLGlobalVarListEditor for each view that is opened. Its name comes from the object's default
 * name, and its icons use the same resource as the editor and the object factory.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.Robot.FtlGvl
{
    /// <summary>
    /// GUID: 66A0E5D8-D4D2-485D-A61A-458038C993D0
    /// </summary>
    [TypeGuid("66A0E5D8-D4D2-485D-A61A-458038C993D0")]
    public class FTLGlobalVarListEditorFactory : IModelessEditorViewFactory
    {
        /// <summary>
        /// To determine whether an editor can edit a specific object type.<br></br>
        /// The "most specialized" editor is used to edit an object, e.g. editors for a library object may override those for a global object.
        /// </summary>
        /// <param name="objectType">An object that the editor has to edit.
        /// </param><param name="embeddedObjectTypes">An array of objects of this, embedded in an object of the previous parameter's type, the editor needs to be able to edit.
        /// </param>
        /// <returns>
        /// True if the editor can edit objects of the specified type(s)
        /// </returns>
        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
        {
            // Only the main object type is checked; embeddedObjectTypes is ignored.
            return typeof(IFTLGlobalVarList).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Name of the editor.
        /// </summary>
        public string Name
        {
            get
            {
                return FtlGvl.FTLGlobalVarList.DefaultName;
            }
        }

        /// <summary>
        /// Description of the editor.
        /// </summary>
        public string Description
        {
            get
            {
                // Appends a space and the editor name to the localized description text.
                return Resources.Resources.FTLGVLEditorFactory_Description + $@" {Name}";
            }
        }

        /// <summary>
        /// 16x16 pixel sized application icon.
        /// </summary>
        public Icon SmallIcon
        {
            get
            {
                return new Icon(Resources.Resources.ftl_gvl, new Size(16, 16));
            }
        }

        /// <summary>
        /// Large application icon; the same as the small icon.
        /// </summary>
        public Icon LargeIcon
        {
            get
            {
                return SmallIcon;
            }
        }

        /// <summary>
        /// To create a new editor instance.
        /// </summary>
        /// <returns>
        /// The editor instance
        /// </returns>
        public IEditorView Create()
        {
            // Each call returns a separate editor with its own declaration editor; no instance is
            // shared between views.
            FTLGlobalVarListEditor editor = new FTLGlobalVarListEditor();
            return editor;
        }
    }
}
