/*
 * Borderless splash window that shows a picture, the title of the current startup job and a
 * progress bar. Callers on any thread pass progress to SetStatusInfo, which stores it in fields
 * and then copies it to the controls on the form's UI thread.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zallevia.FunctionTool.ElreViaService.Properties;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Replaces default ElreVia splash screens.
    /// </summary>
    public class SplashForm : Form
    {
        private string _profile = null;
        private string _jobTitle = null;
        private int _completedJobs = 0;
        private int _totalJobs = 0;

        private readonly IContainer components = null;
        private Panel panel;
        private ProgressBar progressBar;
        private Label currentJobLabel;

        public SplashForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Displays the actual workload of initialization step.
        /// </summary>
        public void SetStatusInfo(string profile, string jobTitle, int nCompletedJobs, int nTotalJobs)
        {
            _profile = profile;
            _jobTitle = jobTitle;
            _completedJobs = nCompletedJobs;
            _totalJobs = nTotalJobs;
            OnPropertiesChanged();
        }

        private void OnPropertiesChanged()
        {
            //callable out of control's thread
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the label and bar show
                // the values it just wrote to the fields.
                this.Invoke(new MethodInvoker(OnPropertiesChanged));
                return;
            }

            currentJobLabel.Text = _jobTitle;
            progressBar.Minimum = 0;
            // Maximum is set before Value because ProgressBar rejects a Value outside
            // Minimum..Maximum, so nCompletedJobs must stay within 0..nTotalJobs; for example, 3
            // of 10 fills the bar to 30 percent.
            progressBar.Maximum = _totalJobs;
            progressBar.Value = _completedJobs;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashForm));
            panel = new Panel();
            progressBar = new ProgressBar();
            currentJobLabel = new Label();
            PictureBox splash = new PictureBox();
            ((ISupportInitialize)splash).BeginInit();
            panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splash
            // 
            splash.Image = Resources.SplashScreenV3;
            resources.ApplyResources(splash, "splash");
            splash.Name = "splash";
            splash.TabStop = false;
            // 
            // panel
            // 
            panel.BackColor = SystemColors.Menu;
            panel.Controls.Add(progressBar);
            panel.Controls.Add(currentJobLabel);
            panel.Controls.Add(splash);
            resources.ApplyResources(panel, "panel");
            panel.Name = "panel";
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            // 
            // currentJobLabel
            // 
            resources.ApplyResources(currentJobLabel, "currentJobLabel");
            currentJobLabel.BackColor = Color.Transparent;
            currentJobLabel.BorderStyle = BorderStyle.Fixed3D;
            currentJobLabel.Name = "currentJobLabel";
            // 
            // SplashForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.InactiveCaption;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(panel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            ((ISupportInitialize)splash).EndInit();
            panel.ResumeLayout(false);
            panel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
