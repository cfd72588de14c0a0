/*
 * Hosts the editor for an IFTLGlobalVarList object as a Windows Forms user control, with WPF
 * content inside it. The constructor creates a switchable declaration editor and gives it to a WPF
 * view, and that view docks the editor's control in text mode. SetObject, Reload and Save pass
 * straight through to that declaration editor. In parallel, the editor keeps its own cached
 * IMetaObject in _objectToEdit, which SetObject and Reload clear, the Get methods fill lazily, and
 * Save writes back only when it holds a modifiable copy. Equality and hashing use only the project
 * handle and object GUID, and the online state is passed on to the declaration editor.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.OnlineUI;
using _3S.ElreVia.TabularDeclarationEditor;
using Zallevia.Robotics.Resources;
using Control = System.Windows.Forms.Control;

namespace Zallevia.Robotics.Robot.FtlGvl
{
    /// <summary>
    /// GUID: 4C042DC5-E975-4174-BEF4-B8AA77D2CDAA
    /// </summary>
    [TypeGuid("4C042DC5-E975-4174-BEF4-B8AA77D2CDAA")]
    public class FTLGlobalVarListEditor : System.Windows.Forms.UserControl, IEditor, IEditorView, IHasOnlineMode
    {
        /// <summary>
        /// The object to edit.
        /// </summary>
        private IMetaObject _objectToEdit;

        /// <summary>
        /// The object to initialize the editor with and serialize in/out of.
        /// </summary>
        private Guid _objectToEditGuid;

        /// <summary>
        /// necessary for displaying WPF content.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost _elementHostWpf;

        /// <summary>
        /// The actual project handle.
        /// </summary>
        private int _projectHandle;

        /// <summary>
        /// The WPF view placed in _elementHostWpf; it keeps a reference to _switchableDeclEditor
        /// through its dependency property.
        /// </summary>
        private FTLGlobalVarListEditorView _globalVarListEditorView;

        /// <summary>
        /// The switchable declaration editor
        /// </summary>
        private readonly ISwitchableDeclarationEditor _switchableDeclEditor;

        /// <summary>
        /// The text document provider used by the switchable declaration editor.
        /// </summary>
        private static readonly ITextDocumentProvider TextDocumentProvider = new FTLGlobalVarListDocumentProvider();

        #region Initialize

        /// <summary>
        /// Initializes a new instance of the <see cref="FTLGlobalVarListEditor"/> class.
        /// </summary>
        public FTLGlobalVarListEditor()
        {
            // Must run first, because it creates _elementHostWpf, which is given its child at the
            // end of the constructor.
            InitializeComponent();

            _switchableDeclEditor = APEnvironment.CreateSwitchableDeclarationEditor;
            // The editor passes itself as owner, together with its icons, the one static document
            // provider shared by every instance of this class, and the global variable list
            // context.
            _switchableDeclEditor.Initialize(this, SmallIcon, LargeIcon, TextDocumentProvider, UnresolvedDeclarationContext.GlobalVarList);

            // Setting SwitchableDeclEditor fires the view's property-changed callback, which
            // switches the editor to text mode and docks its control. The resulting nesting is
            // this user control, then ElementHost, then the WPF view, then WindowsFormsHost, then
            // the declaration editor's control.
            _globalVarListEditorView = new FTLGlobalVarListEditorView
            {
                SwitchableDeclEditor = _switchableDeclEditor
            };
            _elementHostWpf.Child = _globalVarListEditorView;
        }


        /// <summary>
        /// This function runs an equality check on another instance of this class.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>True/False indicating if the two instances are equal or not.</returns>
        protected bool Equals(FTLGlobalVarListEditor other)
        {
            // Compares project handles first. It then looks up the metadata stub for the other
            // editor's object and compares that stub's GUID with this editor's GUID.
            if (ProjectHandle != other.Editor.ProjectHandle)
            {
                return false;
            }
            IMetaObjectStub thisStub = APEnvironment.ObjectMgr?.GetMetaObjectStub(other.Editor.ProjectHandle, other.Editor.ObjectGuid);
            return ObjectGuid == thisStub.ObjectGuid;
        }

        /// <summary>
        /// Runs a equality check on two generic objects.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>True/False indicating equality.</returns>
        public override bool Equals(object obj)
        {
            // Any IEditor with the same project handle and object GUID counts as equal, whatever
            // its concrete class; == and != reach this override through the static object.Equals.
            return obj is IEditor newEditor && ProjectHandle == newEditor.ProjectHandle && ObjectGuid == newEditor.ObjectGuid;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The Hash Code.</returns>
        public override int GetHashCode()
        {
            // FNV-style hash: unchecked lets the multiplications wrap around instead of throwing.
            // A zero handle or an empty GUID contributes 0. Because it hashes the same two values
            // that Equals(object) compares, editors that are equal always have equal hashes.
            unchecked
            {
                int hash = (int)2166136261;
                hash = hash * 16777619 ^ (!Equals(0, Editor.ProjectHandle) ? Editor.ProjectHandle.GetHashCode() : 0);
                hash = hash * 16777619 ^ (!Equals(Guid.Empty, ObjectGuid) ? ObjectGuid.GetHashCode() : 0);
                return hash;
            }
        }

        /// <summary>
        /// Basic equality function.
        /// </summary>
        /// <param name="left">The left side of the equality.</param>
        /// <param name="right">The right side of the equality.</param>
        /// <returns>True/False indicating if the right and left side are equal.</returns>
        public static bool operator ==(FTLGlobalVarListEditor left, FTLGlobalVarListEditor right)
        {
            // With two arguments this binds to the static object.Equals. It returns true for the
            // same reference or two nulls, false when only one side is null, and otherwise calls
            // the overridden Equals(object) on left.
            return Equals(left, right);
        }

        /// <summary>
        /// Basic non-equality function.
        /// </summary>
        /// <param name="left">The left side of the equality.</param>
        /// <param name="right">The right side of the equality.</param>
        /// <returns>True/False indicating if the right and left side are NOT equal.</returns>
        public static bool operator !=(FTLGlobalVarListEditor left, FTLGlobalVarListEditor right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region IEditor members

        /// <summary>
        /// Initializes this editor with the object to serialize in/out of.
        /// </summary>
        /// <param name="projectHandle">The handle of the project in which the interface should be initialized.</param>
        /// <param name="objectGuid">GUID of the object to initialize the editor with.</param>
        public void SetObject(int projectHandle, Guid objectGuid)
        {
            // Drops the cached object so the Get methods fetch it again for the new handle and
            // GUID.
            _objectToEdit = null;
            _projectHandle = projectHandle;
            _objectToEditGuid = objectGuid;
            _switchableDeclEditor?.SetObject(_projectHandle, _objectToEditGuid);
        }

        /// <summary>
        /// Reloads the object initialized with <see cref="M:_3S.ElreVia.Core.Objects.IEditor.SetObject(System.Int32,System.Guid)" />.
        /// </summary>
        public void Reload()
        {
            // Only the cache is cleared here; the next GetObjectToRead or GetObjectToModify loads
            // the object again from the object manager.
            _objectToEdit = null;
            _switchableDeclEditor?.Reload();
        }

        /// <summary>
        /// Saves the object.
        /// </summary>
        /// <param name="bCommit">Defines if the object should be written back to the project.</param>
        public void Save(bool bCommit)
        {
            // Declarations are saved through the declaration editor first. The cached object is
            // written afterwards, and only when it came from GetObjectToModify; a read-only copy
            // is never written back.
            _switchableDeclEditor?.Save(bCommit);

            if (_objectToEdit != null && _objectToEdit.IsToModify)
            {
                APEnvironment.ObjectMgr?.SetObject(_objectToEdit, bCommit, this);
                // Clearing after the write makes the next access fetch a fresh copy instead of
                // reusing the one just committed.
                _objectToEdit = null;
            }
        }

        /// <summary>
        /// Gets read-only access to the object to edit.
        /// </summary>
        /// <returns>The object for read-only access</returns>
        public IMetaObject GetObjectToRead()
        {
            // Loads only when the cache is empty and the object exists in the project. Otherwise
            // it returns whatever is cached, which may be a modifiable copy from
            // GetObjectToModify, or null.
            if (_objectToEdit == null && APEnvironment.ObjectMgr != null && APEnvironment.ObjectMgr.ExistsObject(_projectHandle, _objectToEditGuid))
            {
                _objectToEdit = APEnvironment.ObjectMgr?.GetObjectToRead(_projectHandle, _objectToEditGuid);
            }

            return _objectToEdit;
        }

        /// <summary>
        /// Gets write access to the object to edit.
        /// </summary>
        /// <returns>The object for write access</returns>
        public IMetaObject GetObjectToModify()
        {
            try
            {
                // Replaces the cache when it is empty or read-only. A modifiable copy already
                // cached is reused, so repeated calls return the same instance until Save or
                // SetObject clears it.
                if (_objectToEdit == null || !_objectToEdit.IsToModify)
                {
                    _objectToEdit = APEnvironment.ObjectMgr?.GetObjectToModify(_projectHandle, _objectToEditGuid);
                }

                return _objectToEdit;
            }
            catch
            {
                // Any exception from the object manager is turned into null, so callers have to
                // handle a null result.
                return null;
            }
        }


        /// <summary>
        /// The Project Handle of this instance.
        /// </summary>
        public int ProjectHandle => _projectHandle;

        /// <summary>
        /// The Guid/ID of this instance.
        /// </summary>
        public Guid ObjectGuid => _objectToEditGuid;

        /// <summary>
        /// Standard commands are not supported by this editor.
        /// </summary>
        /// <param name="commandGuid">The GUID of the command.</param>
        /// <returns>Always returns false.</returns>
        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            return false;
        }

        /// <summary>
        /// Standard commands are not supported by this editor; does nothing.
        /// </summary>
        /// <param name="commandGuid">The GUID of the command.</param>
        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }

        #endregion

        #region IEditorView members

        /// <summary>
        /// UI of the view, returned as a Windows Forms control.
        /// </summary>
        /// <remarks>The control returned must not depend on STA. Off-screen controls are likely to be accessed from MTA (e.q. for the purpose of validation).
        /// The control also needs to support re-parenting, e.q. being parented to a form first, then to a non-static control.</remarks>
        public Control Control => this;

        /// <summary>
        /// The 'UI' of the editor.
        /// </summary>
        public Control[] Panes => new Control[]
        {
            _elementHostWpf
        };

        /// <summary>
        /// The caption of the editor.
        /// </summary>
        public string Caption => Resources.Resources.FTLGVLEditor_Caption;

        /// <summary>
        /// The description of the editor.
        /// </summary>
        public string Description => string.Format(Resources.Resources.FTLGVLEditor_Description, APEnvironment.ObjectMgr.GetFullName(_projectHandle, _objectToEditGuid));

        /// <summary>
        /// 16x16 pixel size application icon.
        /// </summary>
        public Icon SmallIcon => new Icon(Resources.Resources.ftl_gvl, new Size(16, 16));

        /// <summary>
        /// Large application icon; the same as the small icon.
        /// </summary>
        public Icon LargeIcon => SmallIcon;

        /// <summary>
        /// This view's default position in the workspace view this view is displayed in.
        /// </summary>
        public DockingPosition DefaultDockingPosition => DockingPosition.FloatingWindow;

        /// <summary>
        /// One or a combination of the values from <see cref="T:_3S.ElreVia.Core.Views.DockingPosition"/> defining all<br />
        ///                                                                      the positions in the workspace that this view may be displayed on.
        /// </summary>
        public DockingPosition PossibleDockingPositions => DockingPosition.FloatingWindow;

        #endregion

        #region Text editor members

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="nPosition">The position.</param>
        /// <param name="nLength">The length.</param>
        /// <param name="tag">The tag.</param>
        public void Mark(long nPosition, int nLength, object tag)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public void UnmarkAll(object tag)
        {
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        /// <param name="nPosition">The position.</param>
        /// <param name="nLength">The length.</param>
        public void Select(long nPosition, int nLength)
        {
        }

        /// <summary>
        /// Returns an empty selection.
        /// </summary>
        /// <param name="nPosition">Always -1.</param>
        /// <param name="nLength">Always 0.</param>
        public void GetSelection(out long nPosition, out int nLength)
        {
            // -1 as the position and 0 as the length report that nothing is selected.
            nPosition = -1;
            nLength = 0;
        }

        /// <summary>
        /// Compares two positions.
        /// </summary>
        /// <param name="nPosition1">The first position.</param>
        /// <param name="nPosition2">The second position.</param>
        /// <returns>Always 0.</returns>
        public int ComparePositions(long nPosition1, long nPosition2)
        {
            return default(int);
        }

        /// <summary>
        /// The editor instance.
        /// </summary>
        public IEditor Editor => this;

        #endregion

        /// <summary>
        /// Component initialization (GENERATED)
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHostWpf = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // _elementHostWpf
            // 
            this._elementHostWpf.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHostWpf.Location = new System.Drawing.Point(0, 0);
            this._elementHostWpf.Name = "_elementHostWpf";
            this._elementHostWpf.Size = new System.Drawing.Size(848, 594);
            this._elementHostWpf.TabIndex = 0;
            this._elementHostWpf.Text = "elementHost1";
            this._elementHostWpf.Child = null;
            // 
            // FTLGlobalVarListEditor
            // 
            this.Controls.Add(this._elementHostWpf);
            this.Name = "FTLGlobalVarListEditor";
            this.Size = new System.Drawing.Size(848, 594);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// If the online state of the device changes, the editor must reload.
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="unused">Unused.</param>
        private void OnDeviceOnlineStateChange(object sender, OnlineEventArgs unused)
        {
            // Reload only clears the cache and reloads the declaration editor; the object is
            // fetched again on next access.
            Reload();
        }

        #region IHasOnlineMode

        /// <summary>
        /// Lets the user select one of the logged in instances of the current node.
        /// </summary>
        /// <param name="uiServices">Access to UI services</param>
        /// <param name="onlineState">Details about the selected instance</param>
        /// <returns>True if the user accepted the selection, false otherwise.</returns>
        public bool SelectOnlineState(IOnlineUIServices uiServices, out OnlineState onlineState)
        {
            if (uiServices == null)
                throw new ArgumentNullException(nameof(uiServices));
            onlineState = new OnlineState();
            // Choosing the instance is left to the UI services, scoped to this editor's project
            // handle and object GUID.
            return uiServices.SelectOnlineState(Editor.ProjectHandle, Editor.ObjectGuid, out onlineState);
        }

        /// <summary>
        /// Sets <see cref="OnlineState.OnlineApplication"/> to <see cref="Guid.Empty"/> if <see cref="OnlineState.InstancePath"/>
        /// is empty. Sets <see cref="_onlineState"/> and initializes the switchable declaration editor.
        /// </summary>
        public OnlineState OnlineState
        {
            get
            {
                return _onlineState;
            }
            set
            {
                // A missing application GUID or a null instance path both reset OnlineApplication
                // to Guid.Empty before the value is passed on.
                if (value.OnlineApplication == Guid.Empty || value.InstancePath == null)
                {
                    value.OnlineApplication = Guid.Empty;
                }
                // The state reaches the declaration editor only when it also implements
                // IHasOnlineMode.
                if (_switchableDeclEditor is IHasOnlineMode switchableDeclEditor)
                {
                    switchableDeclEditor.OnlineState = value;
                }
                _onlineState = value;
                // The caption is refreshed after the new state is stored; it is skipped when no
                // engine is available.
                APEnvironment.Engine?.Frame.UpdateCaption(this);
            }
        }

        /// <summary>
        /// the initial online state
        /// </summary>
        private OnlineState _onlineState;

        #endregion
    }
}
