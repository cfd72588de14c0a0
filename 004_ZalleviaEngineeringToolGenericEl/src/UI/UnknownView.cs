/*
 * A label whose content reads "ViewGuid = " followed by the given Guid.
 */
using System;
using System.Windows.Controls;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.UI
{
    public class UnknownView : Label
    {
        public UnknownView(Guid guid)
        {
            Content = "ViewGuid = " + guid;
        }
    }
}
