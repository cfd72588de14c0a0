/*
 * Tells the host which editor opens FTL program objects: any object type that implements
 * IFTLProgramObject is accepted. Each Create call returns a fresh FTLProgramEditor, which the host
 * then binds with SetObject. Name, description and icons come from the shared resources, and the
 * small icon is a new 16×16 icon on every access.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using System;
using System.Drawing;

namespace Zallevia.Robotics.FTLProgram
{
    /// <summary>
    /// Provides access to all FTLProgramEditor compliant editors.
    /// </summary>
    [TypeGuid("{B0B335F0-4030-44E9-9FB2-B56E9E7D10A1}")]
    public class FTLProgramEditorFactory : IModelessEditorViewFactory
    {
        #region IModelessEditorViewFactory Members
        public string Name => Resources.Resources.FTLProgramEditorName;

        public string Description => Resources.Resources.FTLProgramEditorDescription;

        public Icon SmallIcon => new Icon(Resources.Resources.ftl_program, new Size(16, 16));

        public Icon LargeIcon => Resources.Resources.ftl_program;

        public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
	    {
            return typeof(IFTLProgramObject).IsAssignableFrom(objectType);
        }

        public IEditorView Create()
        {
            return new FTLProgramEditor();
        }
        #endregion
    }
}
