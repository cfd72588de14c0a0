using System;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.UI
{
    public partial class ElreviaContextToolbarView
    {
        public static Guid ViewGuid => new Guid("{6C1D3E52-8F0A-4B7E-9D21-3A5F0C7B8E64}");

        public ElreviaContextToolbarView()
        {
            InitializeComponent();
        }
    }
}
