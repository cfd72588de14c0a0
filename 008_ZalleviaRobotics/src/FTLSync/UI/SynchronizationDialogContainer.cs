/*
 * A Windows Forms window that hosts the WPF synchronization dialog in an ElementHost and ties the
 * form's lifetime to its view model. The constructor starts the model's initialization on a
 * thread-pool task, and the model's Closed event closes the form through
 * ElreViaHelper.DispatchAsync. When the user tries to close the form, the close is cancelled and
 * turned into a cancel request to the model; the form closes only once IsCancelRequested reports
 * true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Zallevia.Robotics.FTLSync.Model;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.FTLSync.UI
{
    public sealed class SynchronizationDialogContainer : Form
    {
        private readonly FTLSyncDialogViewModel _syncDialogViewModel;

        private IContainer components;

        private System.Windows.Forms.Integration.ElementHost ElementHost;

        public SynchronizationDialogContainer(int projectHandle, Guid elreviaObjectGuid, CompareMode compareMode)
        {
            InitializeComponent();

            _syncDialogViewModel = new FTLSyncDialogViewModel();
            _syncDialogViewModel.Closed += SynchronizationDialogClose;

            var view = new SynchronizationDialog
            {
                DataContext = _syncDialogViewModel
            };
            ElementHost.Child = view;

            // The task is started and not awaited, so the form is shown while InitializeAsync is
            // still running.
            Task.Run(() =>
            {
                return _syncDialogViewModel.InitializeAsync(projectHandle, elreviaObjectGuid, compareMode);
            });

            MinimumSize = new Size(640, 480);
            // Set after InitializeComponent so the resource text replaces the designer's caption.
            Text = Resources.Resources.SyncDialogHeaderText;
        }

        private void SynchronizationDialogClose(object sender, EventArgs e)
        {
            // Unsubscribing first means a repeated Closed event does not dispatch Close again.
            _syncDialogViewModel.Closed -= SynchronizationDialogClose;
            ElreViaHelper.DispatchAsync(Close).ConfigureAwait(false);
        }

        protected override async void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_syncDialogViewModel.IsCancelRequested)
            {
                // synchronization is still running so cancel the closing
                e.Cancel = true;

                // cancel the synchronization and let the model manage the closing of the form afterwards
                await _syncDialogViewModel.RequestCancelAsync().ConfigureAwait(false);
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SynchronizationDialogContainer));
            ElementHost = new System.Windows.Forms.Integration.ElementHost();
            SuspendLayout();
            // 
            // ElementHost
            // 
            ElementHost.Dock = DockStyle.Fill;
            ElementHost.Location = new Point(0, 0);
            ElementHost.Name = "ElementHost";
            ElementHost.Size = new Size(584, 661);
            ElementHost.TabIndex = 0;
            ElementHost.Text = "ElementHost";
            ElementHost.Child = null;
            // 
            // SynchronizationDialogContainer
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(584, 661);
            Controls.Add(ElementHost);
            DoubleBuffered = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MinimizeBox = false;
            Name = "SynchronizationDialogContainer";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "FTL Sync";
            ResumeLayout(false);
        }
    }
}
