using _3S.ElreVia.Controls.Controls;
namespace Zallevia.Robotics.FTLProgram
{
    partial class FTLProgramEditor
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SplitContainer = new SplitContainerEx();
            this.VariablesEditor = new SynEdControl();
            this.CodeEditor = new SynEdControl();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).BeginInit();
            this.SplitContainer.Panel1.SuspendLayout();
            this.SplitContainer.Panel2.SuspendLayout();
            this.SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerEx1
            // 
            this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer.Name = "splitContainerEx1";
            this.SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerEx1.Panel1
            // 
            this.SplitContainer.Panel1.Controls.Add(this.VariablesEditor);
            this.SplitContainer.Panel1MinSize = 0;
            // 
            // splitContainerEx1.Panel2
            // 
            this.SplitContainer.Panel2.Controls.Add(this.CodeEditor);
            this.SplitContainer.Panel2MinSize = 0;
            this.SplitContainer.RestoredSplitterRatio = 0.3057176196032672D;
            this.SplitContainer.Size = new System.Drawing.Size(1344, 857);
            this.SplitContainer.SplitterDistance = 262;
            this.SplitContainer.SplitterWidth = 6;
            this.SplitContainer.TabIndex = 0;
            // 
            // VariablesEditor
            // 
            this.VariablesEditor.AcceptsEnter = true;
            this.VariablesEditor.AcceptsEscape = true;
            this.VariablesEditor.AcceptsTab = true;
            this.VariablesEditor.CaretPosition = 0;
            this.VariablesEditor.ControlReturnForNewline = false;
            this.VariablesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VariablesEditor.FirstLine = ((short)(0));
            this.VariablesEditor.HorizontalOffset = ((short)(0));
            this.VariablesEditor.Location = new System.Drawing.Point(0, 0);
            this.VariablesEditor.MultiSelect = false;
            this.VariablesEditor.Name = "VariablesEditor";
            this.VariablesEditor.Overwrite = false;
            this.VariablesEditor.PaintReadOnlyState = true;
            this.VariablesEditor.SelectedText = null;
            this.VariablesEditor.Selection = new _3S.ElreVia.Controls.Controls.Selection[0];
            this.VariablesEditor.ShowZoomButtons = true;
            this.VariablesEditor.SingleLine = false;
            this.VariablesEditor.SingleLineCueEvenIfFocused = true;
            this.VariablesEditor.SingleLineCueText = "";
            this.VariablesEditor.Size = new System.Drawing.Size(1344, 262);
            this.VariablesEditor.TabIndex = 0;
            this.VariablesEditor.ZoomFactor = 1F;
            this.VariablesEditor.ContentModifying += new _3S.ElreVia.Controls.Controls.ContentModifyingEventHandler(this.VariablesEditor_ContentModifying);
            this.VariablesEditor.ContentInserted += new _3S.ElreVia.Controls.Controls.ContentInsertedEventHandler(this.VariablesEditor_ContentInserted);
            this.VariablesEditor.ContentRemoved += new _3S.ElreVia.Controls.Controls.ContentRemovedEventHandler(this.VariablesEditor_ContentRemoved);
            // 
            // CodeEditor
            // 
            this.CodeEditor.AcceptsEnter = true;
            this.CodeEditor.AcceptsEscape = true;
            this.CodeEditor.AcceptsTab = true;
            this.CodeEditor.CaretPosition = 0;
            this.CodeEditor.ControlReturnForNewline = false;
            this.CodeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CodeEditor.FirstLine = ((short)(0));
            this.CodeEditor.HorizontalOffset = ((short)(0));
            this.CodeEditor.Location = new System.Drawing.Point(0, 0);
            this.CodeEditor.MultiSelect = false;
            this.CodeEditor.Name = "CodeEditor";
            this.CodeEditor.Overwrite = false;
            this.CodeEditor.PaintReadOnlyState = true;
            this.CodeEditor.SelectedText = null;
            this.CodeEditor.Selection = new _3S.ElreVia.Controls.Controls.Selection[0];
            this.CodeEditor.ShowZoomButtons = true;
            this.CodeEditor.SingleLine = false;
            this.CodeEditor.SingleLineCueEvenIfFocused = true;
            this.CodeEditor.SingleLineCueText = "";
            this.CodeEditor.Size = new System.Drawing.Size(1344, 589);
            this.CodeEditor.TabIndex = 0;
            this.CodeEditor.ZoomFactor = 1F;
            this.CodeEditor.ContentModifying += new _3S.ElreVia.Controls.Controls.ContentModifyingEventHandler(this.CodeEditor_ContentModifying);
            this.CodeEditor.ContentInserted += new _3S.ElreVia.Controls.Controls.ContentInsertedEventHandler(this.CodeEditor_ContentInserted);
            this.CodeEditor.ContentRemoved += new _3S.ElreVia.Controls.Controls.ContentRemovedEventHandler(this.CodeEditor_ContentRemoved);
            // 
            // FTLProgramEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SplitContainer);
            this.Name = "FTLProgramEditor";
            this.Size = new System.Drawing.Size(1344, 857);
            this.SplitContainer.Panel1.ResumeLayout(false);
            this.SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).EndInit();
            this.SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private SplitContainerEx SplitContainer;
        private SynEdControl VariablesEditor;
        private SynEdControl CodeEditor;
    }
}
