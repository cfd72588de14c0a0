using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// Hosts an IDE view in a suite workspace: the view, the factory that created it and the instance data it was opened with.
    /// </summary>
    public class CdsView : BaseObject, IViewInfo, ICdsView, INotifyPropertyChanged
    {
        public CdsView(IView innerView, Guid factoryGuid, string instanceData)
        {
            InnerView = innerView;
            FactoryGuid = factoryGuid;
            InstanceData = instanceData;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IView InnerView { get; }

        public Guid FactoryGuid { get; }

        public string InstanceData { get; }

        /// <summary>The suite's view that shows this one is addressed by the view's instance.</summary>
        public Guid ContentViewGuid => InstanceGuid;

        public Control Control => InnerView.Control;

        public string Caption => InnerView.Caption;

        public string Description => InnerView.Description;

        public Icon GetIcon(bool large) => large ? InnerView.LargeIcon : InnerView.SmallIcon;

        public bool CanExecuteStandardCommand(Guid commandGuid) => InnerView.CanExecuteStandardCommand(commandGuid);

        public void ExecuteStandardCommand(Guid commandGuid) => InnerView.ExecuteStandardCommand(commandGuid);

        /// <summary>Tells the bindings that the caption or description of the inner view changed.</summary>
        public void RaiseCaptionChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Caption)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Description)));
        }
    }
}
