using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.Robot.RobotObjectHandle
{
    [TypeGuid("{6C450257-44E3-48B6-8ED1-1343705B48C3}")]
    public class RobotObjectHandleEditorFactory : IRobotObjectHandleEditorFactory
    {
        #region IEditorViewFactory Members

        /// <summary>
        /// Gets the Guid for this value type as a string.
        /// </summary>
        public const String ClassGuid = "{6C450257-44E3-48B6-8ED1-1343705B48C3}";

        public String Name => Zallevia.Robotics.Resources.Resources.RobotEditorName + "_Handle";

        public String Description => Zallevia.Robotics.Resources.Resources.RobotEditorDescription;

        public Icon SmallIcon => new Icon(Resources.Resources.robot, new Size(16,16));

        public Icon LargeIcon => Resources.Resources.robot;

        /// <summary>
        /// Returns true, if this editor can open a particular object.
        /// </summary>
        public Boolean AcceptsObjectType( Type objectType, Type[] embeddedObjectTypes )
        {
            return typeof( IRobotObjectHandle ).IsAssignableFrom( objectType );
        }

        /// <summary>
        /// Creates a new editor. 
        /// </summary>
        public IEditorView Create()
        {
            var editor = new RobotObject.RobotEditor();
            editor.InitAndAddTabPages();
            return editor;
        }

        #endregion IEditorViewFactory Members
    }
}
