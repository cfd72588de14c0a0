/*
 * Presents one FTL program as a split view, with declarations in VariablesEditor above and
 * statements in CodeEditor below, and writes every user edit straight back into the program
 * object. The host binds the editor with SetObject, fills both panes with Reload and commits with
 * Save. Reads and writes share one cached meta object, which is swapped for a modifiable copy on
 * the first edit and dropped on Save, Reload and SetObject. The _codeEditorActive flag is set when
 * a pane's text area gains focus, and it picks the pane that edit commands and Select act on.
 */
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Utilities;
using Zallevia.Robotics.FTLEditor;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zallevia.Robotics.FTLProgram
{
    /// <summary>
    /// FTL program visual from editor.
    /// Show content of cached or compiled content and 
    /// change internal parts of a FTL program.
    /// </summary>
    [TypeGuid("{A8C4C63F-A463-4C65-86DC-D4968B16EF22}")]
    public partial class FTLProgramEditor : UserControl, IEditor, IEditorView
    {
        #region FTLProgramEditorFactory attributes

        /// <summary>
        /// FTL program meta object to be edited.
        /// </summary>
        private IMetaObject _metaObject = null;

        ///Frequently used projectHandle and ObjectGuid
        private int _projectHandle;
        /// <summary>
        /// Together with _projectHandle this identifies the edited object. Equals, GetHashCode,
        /// Caption and every object-manager call use the pair, and it stays Guid.Empty until
        /// SetObject runs.
        /// </summary>
        private Guid _ftlProgramObjectGuid = Guid.Empty;

        // Current edit focus (variables or code)
        private bool _codeEditorActive = false;

        // Ignore inserts while we modify the text programmatically
        private bool _programmaticChange = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of an FTLProgramEditor
        /// </summary>
        public FTLProgramEditor()
        {
            // InitializeComponent must run first, because it creates the two SynEdControl panes
            // that the init methods below hook up.
            InitializeComponent();

            InitVariablesEditor();
            InitCodeEditor();
        }
        #endregion

        #region IView Members
        /// <summary>
        /// Get the primary control for this view.
        /// </summary>
        public Control Control => this;

        /// <summary>
        /// Each element may have several panes. Each pane should be return by this method.
        /// </summary>
        public Control[] Panes => new Control[] { VariablesEditor, CodeEditor };

        #endregion

        #region IComponentControl Members
        /// <summary>
        /// Each primary control has a caption.
        /// The caption will be displayed in the title bar when the component is activated.
        /// </summary>
        public string Caption => APEnvironment.ObjectMgr.GetMetaObjectStub(_projectHandle, _ftlProgramObjectGuid).Name;
        
        /// <summary>
        /// Each primary control has a description.
        /// The description will be displayed in the status bar when the user moves the mouse over the view's tab.
        /// May be null.
        /// </summary>
        public string Description => APEnvironment.ObjectMgr.GetFullName(_projectHandle, _ftlProgramObjectGuid);

        /// <summary>
        /// Each primary control has a small icon which is displayed in the tab of the docking area or in
        /// the menu, if the editor window is currently inactive.
        /// May be null.
        /// </summary>
        public System.Drawing.Icon SmallIcon => new System.Drawing.Icon(Resources.Resources.ftl_program, new System.Drawing.Size(16, 16));

        /// <summary>
        /// Each primary control has a large icon. May be null.
        /// </summary>
        public System.Drawing.Icon LargeIcon => Resources.Resources.ftl_program;
        
        /// <summary>
        /// Each view has a default docking position which is the position an elements of that
        /// type has when they are created the first time for the current user.
        /// </summary>
        public DockingPosition DefaultDockingPosition => DockingPosition.Document;

        /// <summary>
        /// Each element has one or more possible docking positions which is a subset of the
        /// DockingPosition type. The docking position of the controls is decided by the user,
        /// except if the control only allows a single enum value in this property.
        /// </summary>
        public DockingPosition PossibleDockingPositions => DockingPosition.Document;
        #endregion

        #region IStandardCommands Members
        /// <summary>
        /// Can the current standard command processed (e.g. active editor got focus)
        /// </summary>
        public bool CanExecuteStandardCommand(Guid commandGuid)
	    {
			// Commands target whichever pane last received focus; before either pane has been
			// entered, the variables pane is the target.
			SynEdControl ed = VariablesEditor;
			if (_codeEditorActive)
				ed = CodeEditor;

		    //edit
		    if (commandGuid == Common.GUID_EDITUNDO)
		    {
				return ed.CanUndo;
		    }
		    if (commandGuid == Common.GUID_EDITREDO)
		    {
				return ed.CanRedo;
		    }
		    if (commandGuid == Common.GUID_EDITCUT)
		    {
				return ed.CanCut;
		    }
		    if (commandGuid == Common.GUID_EDITCOPY)
		    {
				return ed.CanCopy;
		    }
		    if (commandGuid == Common.GUID_EDITPASTE)
		    {
				return ed.CanPaste;
		    }
		    if (commandGuid == Common.GUID_EDITDELETE)
		    {
				return ed.CanDelete;
		    }
		    if (commandGuid == Common.GUID_EDITSELECTALL)
		    {
				return ed.CanSelectAll;
		    }

		    // Commands not listed here are reported as unavailable.
		    return false;
        }

        /// <summary>
        /// Execute the standard command according to current docking view
        /// </summary>
        public void ExecuteStandardCommand(Guid commandGuid)
	    {
			// Uses the same pane choice as CanExecuteStandardCommand, so an enabled command acts
			// on the pane it was checked against.
			SynEdControl ed = VariablesEditor;
			if (_codeEditorActive)
				ed = CodeEditor;
			
		    //edit
		    if (commandGuid == Common.GUID_EDITUNDO)
		    {
				ed.Undo();
				return;
		    }
		    if (commandGuid == Common.GUID_EDITREDO)
		    {
				ed.Redo();
				return;
		    }
		    if (commandGuid == Common.GUID_EDITCUT)
		    {
				ed.Cut();
				return;
		    }
		    if (commandGuid == Common.GUID_EDITCOPY)
		    {
				ed.Copy();
				return;
		    }
		    if (commandGuid == Common.GUID_EDITPASTE)
		    {
				ed.Paste();
				return;
		    }
		    if (commandGuid == Common.GUID_EDITDELETE)
		    {
				ed.Delete();
				return;
		    }
		    if (commandGuid == Common.GUID_EDITSELECTALL)
		    {
				ed.SelectAll();
			    return;
		    }
	    }
        #endregion

        #region Internal methods

        /// <summary>
        /// Fill FTL program object items to corresponding rich text box item.
        /// </summary>
        private void UpdateTextBox()
        {
	        // Setting Text raises the panes' content events. The flag makes their handlers return
	        // early, so loaded text is not written back as a user edit, and the finally block
	        // clears it even if reading the object throws.
	        try
	        { 
				_programmaticChange = true; //ignore edits while we write    

				// Reload clears the cache before calling here, so this read fetches the object
				// afresh from the object manager.
				IFTLProgramObject ftlProgram = GetObjectToRead()?.Object as IFTLProgramObject;
				if (ftlProgram != null && VariablesEditor?.Text != null)
				{
					VariablesEditor.Text = ftlProgram.Variables;
					CodeEditor.Text      = ftlProgram.Statements;
				}               
				else if (VariablesEditor != null && CodeEditor != null)
				{
					// When there is no program to show, both panes are emptied rather than left
					// holding earlier text.
					VariablesEditor.Text = "";
			        CodeEditor.Text = "";
				}
	        }
	        finally
	        {
		        _programmaticChange = false;
	        }
        }
        #endregion
        
        /// <summary>
        /// Each pane's text area Enter event, wired in the init methods, records which pane is
        /// active.
        /// </summary>
        private void OnCodeEditorEnter     (object sender, EventArgs e) { _codeEditorActive = true; }
        private void OnVariablesEditorEnter(object sender, EventArgs e) { _codeEditorActive = false; }

        /// <summary>
        /// Each pane raises three content events, and all of them run the same update.
        /// ContentModifying carries CancelEventArgs that are never cancelled, so the edit always
        /// proceeds. A modifiable object is requested before the text changes, and Inserted and
        /// Removed then store the resulting text.
        /// </summary>
        private void VariablesEditor_ContentInserted (object sender, ContentChangedEventArgs e) { UpdateVariables(); }
        private void VariablesEditor_ContentModifying(object sender, CancelEventArgs e        ) { UpdateVariables(); }
        private void VariablesEditor_ContentRemoved  (object sender, ContentChangedEventArgs e) { UpdateVariables(); }
        private void CodeEditor_ContentInserted      (object sender, ContentChangedEventArgs e) { UpdateCode(); }
        private void CodeEditor_ContentModifying     (object sender, CancelEventArgs e        ) { UpdateCode(); }
        private void CodeEditor_ContentRemoved       (object sender, ContentChangedEventArgs e) { UpdateCode(); }

        #region Editor init

        /// <summary>
        /// Leaves the pane without focus tracking or highlighting if any of its parts is missing,
        /// rather than throwing from the constructor.
        /// </summary>
        private void InitCodeEditor()
        {
            if (CodeEditor?.TextArea == null || CodeEditor.Buffer == null || CodeEditor?.Properties == null)
                return;
            ((Control)CodeEditor.TextArea).Enter += OnCodeEditorEnter;
            // Each pane gets its own token marker instance; only this one later learns the
            // program's GUID in SetObject.
            CodeEditor.Buffer.TokenMarker = new FTLTokenMarker();
            SetSyntaxStyles(CodeEditor.Properties);
        }

        private void InitVariablesEditor()
        {
            if (VariablesEditor?.TextArea == null || VariablesEditor?.Buffer == null || VariablesEditor?.Properties == null)
                return;
            ((Control)VariablesEditor.TextArea).Enter += OnVariablesEditorEnter;
            VariablesEditor.Buffer.TokenMarker = new FTLTokenMarker();
            SetSyntaxStyles(VariablesEditor.Properties);
        }
        
        #endregion

        #region Updated from editor

        /// <summary>
        /// Returns the object that a user edit should be written into, or null when the edit must
        /// not be stored.
        /// </summary>
        private IFTLProgramObject GetFTLProgramToModifyByEditor()
	    {
		    if (_programmaticChange)
		    {
			    // This event came from this file being set, not the user
			    return null;
		    }
		    
			// When no modifiable copy can be obtained, including when the object manager throws,
			// Reload puts the stored content back into both panes, so the unstored edit disappears
			// from view. Reload raises content events of its own, but the programmatic flag it
			// sets keeps them from coming back here.
			var mo = GetObjectToModify();
			if (mo == null)
			{
				Reload();
				return null;
			}

			// The cast yields null if the object is not an FTL program, and the callers treat that
			// the same as a refused edit.
			return mo.Object as IFTLProgramObject;
	    }

        private void UpdateVariables()
        {
	        IFTLProgramObject ftlProg = GetFTLProgramToModifyByEditor();

	        if (ftlProg == null)
		        return;

	        // The whole pane text replaces the stored declarations on every change, not just the
	        // edited part.
	        ftlProg.Variables = VariablesEditor?.Text ?? "";
        }

        private void UpdateCode()
        {
	        IFTLProgramObject ftlProg = GetFTLProgramToModifyByEditor();

	        if (ftlProg == null)
		        return;

	        // Statements are written the same way, as the whole text of the code pane.
	        ftlProg.Statements = CodeEditor?.Text ?? "";
        }

        /// <summary>
        /// Gives each token kind that FTLTokenMarker can report a colour and font style. It writes
        /// into the SyntaxStyles array at the index given by the marker's token constant, so the
        /// array must be long enough for the largest of these constants.
        /// </summary>
        private void SetSyntaxStyles(Properties properties)
        {
	        SyntaxStyle[] styles = properties.SyntaxStyles;
	        // Alpha 0 makes the background fully transparent, so highlighted tokens keep the
	        // editor's own background.
	        System.Drawing.Color backgroundColor = System.Drawing.Color.FromArgb(0, System.Drawing.Color.White);
	        System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
	        styles[(int)FTLTokenMarker.KEYWORD]    = new SyntaxStyle(properties, System.Drawing.Color.Blue,    backgroundColor, System.Drawing.FontStyle.Bold);
	        styles[(int)FTLTokenMarker.OPERATOR]   = new SyntaxStyle(properties, System.Drawing.Color.Navy,    backgroundColor, fontStyle);
	        styles[(int)FTLTokenMarker.COMMENT]    = new SyntaxStyle(properties, System.Drawing.Color.Green,   backgroundColor, fontStyle);
	        styles[(int)FTLTokenMarker.STRING]     = new SyntaxStyle(properties, System.Drawing.Color.Olive,   backgroundColor, fontStyle);
	        styles[(int)FTLTokenMarker.INTEGER]    = new SyntaxStyle(properties, System.Drawing.Color.Maroon,  backgroundColor, fontStyle);
	        styles[(int)FTLTokenMarker.DISABLED]   = new SyntaxStyle(properties, System.Drawing.Color.Silver,  backgroundColor, fontStyle);
	        styles[(int)FTLTokenMarker.KNOWN_TYPE] = new SyntaxStyle(properties, System.Drawing.Color.Purple,  backgroundColor, fontStyle);
	        // Statement commands get a custom hex colour, while known and built-in types share
	        // purple and differ only in weight.
	        styles[(int)FTLTokenMarker.FTL_COMMAND]= new SyntaxStyle(properties, System.Drawing.ColorTranslator.FromHtml("#0091DC"),  backgroundColor, fontStyle);
	        styles[(int)FTLTokenMarker.BUILTIN_TYPE] = new SyntaxStyle(properties, System.Drawing.Color.Purple, backgroundColor, System.Drawing.FontStyle.Bold);
        }
        #endregion
        #region IEditor Members

        /// <summary>
        /// Two editors are equal when they show the same object of the same project, whatever their
        /// pane content. GetHashCode combines the same two values, so equal editors hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            var ed = obj as FTLProgramEditor;
            if (ed == null)
                return false;

            return (_projectHandle == ed.ProjectHandle) && (_ftlProgramObjectGuid == ed.ObjectGuid);
        }

        public override int GetHashCode()
        {
            return _projectHandle.GetHashCode() ^ _ftlProgramObjectGuid.GetHashCode();
        }

        public int ProjectHandle => _projectHandle;

        public Guid ObjectGuid => _ftlProgramObjectGuid;

        /// <summary>
        /// Binds the editor to a new object and drops any cached meta object of the previous one;
        /// the panes keep their text until Reload is called.
        /// </summary>
        public void SetObject(int projectHandle, Guid objectGuid)
        {
            _metaObject = null;
            _projectHandle = projectHandle;
            _ftlProgramObjectGuid = objectGuid;

            // The code pane's token marker is told the program's GUID; the variables pane's marker
            // is not.
            IFTLTokenMarker marker = CodeEditor?.Buffer?.TokenMarker as IFTLTokenMarker;
            if (marker != null)
                marker.ParentProgramEditorGuid = objectGuid;
        }

        public void Reload()
        {
            //Reread content
            _metaObject = null;
            
            UpdateTextBox();
        }

        /// <summary>
        /// Commits only when a modifiable copy is held, as after an edit. The cache is then
        /// cleared, so the next read or edit fetches a fresh object.
        /// </summary>
        public void Save(bool bCommit)
        {
            if (_metaObject != null && _metaObject.IsToModify)
            {
                APEnvironment.ObjectMgr.SetObject(_metaObject, bCommit, this);
                _metaObject = null;
            }
        }

        public IMetaObject GetObjectToRead()
        {
            // Loads lazily: the first call fetches a read copy, and later calls return whatever is
            // cached, which after an edit is the modifiable copy.
            if (_metaObject == null)
                _metaObject = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, _ftlProgramObjectGuid);

            return _metaObject;
        }

        /// <summary>
        /// A cached modifiable copy is reused, so a run of keystrokes shares one copy until Save,
        /// while a read-only cache entry is replaced. Any exception is swallowed and reported as
        /// null, and GetFTLProgramToModifyByEditor answers that with a Reload.
        /// </summary>
        public IMetaObject GetObjectToModify()
        {
            try
            {
                                
                if (_metaObject != null && _metaObject.IsToModify)
                    return _metaObject;

                _metaObject = APEnvironment.ObjectMgr.GetObjectToModify(_projectHandle, _ftlProgramObjectGuid);
                
                return _metaObject;
            }
            catch
            {
                return null;
            }
        }

        public IEditor Editor => this;

        #endregion

		#region IMarkableEditor Members

		/// <summary>
		/// Marks an area in the editor.
		/// </summary>
		/// <param name="nPosition">Start position of the area</param>
		/// <param name="nLength">Length of the area to mark</param>
		/// <param name="tag">markers with the same tag will be unmarked with "UnmarkAll".</param>
		public void Mark(long nPosition, int nLength, object tag)
		{
		}

		/// <summary>
		/// Unmarks all marked areas which have the same tag .
		/// </summary>
		/// <param name="tag">tag of the areas</param>
		/// 
		public void UnmarkAll(object tag)
		{
		}

		/// <summary>
		/// Get the selection in the editor
		/// </summary>
		/// <param name="nPosition">start position of the selection</param>
		/// <param name="nLength">length of the selection</param>
		public void GetSelection(out long nPosition, out int nLength)
		{
			// the Length of selection is unclear thus we will return empty selection
			nPosition = 0;
			nLength = 0;
		}

		/// <summary>
		/// Select an area in the editor.
		/// If newPosition is in the past the selecting is backwards.
		/// </summary>
		/// <param name="nPosition">Start position of the selection</param>
		/// <param name="nLength">Length of the selection</param>
		public void Select(long nPosition, int nLength)
		{
			// The split position gives the line and the column in it; the range goes to the pane
			// that last had focus.
			PositionHelper.SplitPosition(nPosition, out long line, out short column);
			SynEdControl ed = VariablesEditor;
			if (_codeEditorActive)
				ed = CodeEditor;

			try
			{
				ed?.SetSelection(new RangeSelection(ed.Buffer.GetLineStartOffset((int)line) + column, nLength));
			}
			catch
			{
				// no selection allowed for fine tuning
			}
		}

		/// <summary>
		/// Compare two positions for order in the text.
		/// </summary>
		/// <returns>-1 if position1 &lt; position2<br/>
		/// 0 if position1 = position2<br/>
		/// 1 if position1 &gt; position2<br/>
		/// </returns>
		public int ComparePositions(long nPosition1, long nPosition2)
		{
			return 0;
		}
		#endregion

		#region Dispose Methods

		protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
