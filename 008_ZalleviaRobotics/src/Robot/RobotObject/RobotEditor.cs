using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.AxisGroupEditor;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.OnlineUI;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;
using Zallevia.Robotics.Robot.ConfigurationTabs.AdvancedTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.BaseTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.KinematicTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.ToolTab;
using Zallevia.Robotics.Robot.RobotObjectHandle;
using Exception = System.Exception;

namespace Zallevia.Robotics.Robot.RobotObject
{

	[TypeGuid("{BF7A1C68-DEBA-4BBD-85B9-4FBBE2B5830F}")]
	public class RobotEditor : UserControl, IEditorView, IEditor, IHasOnlineMode, ICustomEditorObject
	{
		#region Variables

		private KinematicConfigTabPage _kinematicTabPage;
		private AdvancedConfigTabPage _advancedKinematicTabPage;
		private BaseConfigTabPage _baseTabPage;
		private LimitsConfigTabPage _limitsTabPage;
		private ToolConfigTabPage _toolTabPage;
		
		private bool _editorIsInitialized;

		private IMetaObject _metaObject;
		private int _projectHandle;
		private Guid _robotObjectGuid;
		private bool _reloading;
		private bool _toolOffsetChanged;

		private OnlineState _onlineState;
		private IOnlineDevice3 _onlineDevice;


		#endregion

		#region Eventhandling

		public event EventHandler EditorIsInitialized;

		#endregion
		
		#region IEditorView implementation

		public Control Control { get { return this; } }
		public Control[] Panes { get { return new Control[] { this }; } }

		public string Caption
		{
			get
			{
				try
				{
					if (APEnvironment.ObjectMgr.ExistsObject(_projectHandle, _robotObjectGuid))
						return APEnvironment.ObjectMgr.GetMetaObjectStub(_projectHandle, _robotObjectGuid).Name;
				}
				catch (Exception) { }

				return "";
			}
		}

		public string Description
		{
			get
			{
				try
				{
					if (APEnvironment.ObjectMgr.ExistsObject(_projectHandle, _robotObjectGuid))
						return APEnvironment.ObjectMgr.GetFullName(_projectHandle, _robotObjectGuid);
				}
				catch (Exception) { }

				return "";
			}
		}

		public Icon SmallIcon => new Icon(Resources.Resources.robot, new Size(16, 16));
		public Icon LargeIcon => Resources.Resources.robot;
			
		public DockingPosition DefaultDockingPosition => DockingPosition.Document;
		public DockingPosition PossibleDockingPositions => DockingPosition.Document;

		public VerticalTabControl VerticalTabControl { get; set; }

		/// <summary>
		/// Flag that is set to true if the editor is a "dummy".
		/// Dummies are loaded but not displayed e.g. in case of duplicating a POU
		/// that has an opened editor to enforce saving changes before duplication.
		/// </summary>
		public bool IsDummy { get; set; }

		#endregion

		#region Initialisation

		/// <summary>
		/// Creates a new instance of <see cref="RobotEditor"/>.
		/// </summary>
		public RobotEditor()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			VerticalTabControl = new VerticalTabControl
			{
				Dock = DockStyle.Fill
			};

			Controls.Add(VerticalTabControl);
		
			APEnvironment.LanguageModelMgr.BeforeCompile+= LanguageModelMgrOnBeforeCompile;
		}

		public void InitAndAddTabPages()
		{
			//Init Tabs
			_kinematicTabPage = new KinematicConfigTabPage(Resources.Resources.Kinematic, this);
			_advancedKinematicTabPage = new AdvancedConfigTabPage(Resources.Resources.TabAxisLabel, this);
			_limitsTabPage = new LimitsConfigTabPage(Resources.Resources.LimitsTabLabel, this);
			_baseTabPage = new BaseConfigTabPage(Resources.Resources.BaseTabLabel, this);
			_toolTabPage = new ToolConfigTabPage(Resources.Resources.ToolOffsetLabel, this);

			//Add Tabs to TabControl
			if(VerticalTabControl?.TabPages !=null && !VerticalTabControl.IsDisposed)
			VerticalTabControl?.TabPages.AddRange(new TabPage[] { _kinematicTabPage, _advancedKinematicTabPage, _limitsTabPage, _baseTabPage, _toolTabPage });

			CreateAndRegisterEvents();
		}
		#endregion

		internal void AddToolTabPage()
		{
			if(VerticalTabControl?.TabPages != null && !VerticalTabControl.TabPages.Contains(_toolTabPage))
				VerticalTabControl?.TabPages.Add(_toolTabPage);

		}

		internal void RemoveToolTabPage()
		{
			if(VerticalTabControl?.TabPages != null && VerticalTabControl.TabPages.Contains(_toolTabPage))
				VerticalTabControl?.TabPages.Remove(_toolTabPage);
		}

		private void CreateAndRegisterEvents()
		{
			_kinematicTabPage.MainKinematicChanged += KinematicTabPageOnMainKinematicChanged;
			_advancedKinematicTabPage.ToolKinematicChanged += AdvancedKinematicTabPageOnToolKinematicChanged;
			_toolTabPage.ToolOffsetChanged += ToolTabItemViewModelOnToolOffsetChanged;
		}

		private void ToolTabItemViewModelOnToolOffsetChanged(object sender, EventArgs e)
		{
			_toolOffsetChanged = true;
		}

		private void AdvancedKinematicTabPageOnToolKinematicChanged(object sender, EventArgs e)
		{
			_limitsTabPage.Reload();
			_toolOffsetChanged = true;
		}

		private void KinematicTabPageOnMainKinematicChanged(object sender, EventArgs e)
		{
            _advancedKinematicTabPage.Reload();
			_limitsTabPage.Reload();
			_toolOffsetChanged = true;

            if (KinematicsHelper.IsZalleviaKinematic(GetMainKinematics(false)))
				AddToolTabPage();
			else
				RemoveToolTabPage();

			_toolTabPage.ResetToolOffsetZ();
		}

		#region Data role

		public IRobotObject GetRobotObjectToModifyByEditor()
		{
			var metaObject = GetObjectToModify();

			if (metaObject == null)
			{
				Reload();
				return null;
			}

			return metaObject.Object as IRobotObject;
		}

		private void BeforeDeviceLogin(object sender, OnlineCancelEventArgs onlineCancelEventArgs)
		{
			if (_toolOffsetChanged)
			{
				ReloadToolOffsets();
				_toolOffsetChanged = false;
			}
		}

		private void LanguageModelMgrOnBeforeCompile(object sender, CompileEventArgs e)
		{
			if (_toolOffsetChanged)
			{
				ReloadToolOffsets();
				_toolOffsetChanged = false;
			}
		}
		// this method writes the tool offset values, it should be called before writing to device or before starting compilation.
		// This should be called only if changed.
		// For one time offsets (like D_TOOL)
		private void ReloadToolOffsets()
		{
			//get tool kinematic
			var toolKinematicsToRead = GetToolKinematics(false);
			var activeAxes = toolKinematicsToRead?.AxisMapping?.Count;
			const double newToolOffsetXValue = 0;
			const double newToolOffsetYValue = 0;
			double newToolOffsetZValue = _toolTabPage?.GetToolOffsetZ() ?? 0;
			const double newToolOffsetCValue = 0;

			IKinematicsConfig mainKinematic = GetMainKinematics(false);
			if (activeAxes.HasValue)
				UpdateOffsetForHandAxes(toolKinematicsToRead, activeAxes.Value, newToolOffsetXValue,newToolOffsetYValue, newToolOffsetZValue, newToolOffsetCValue); //State's tools
			 
			else if(mainKinematic != null && mainKinematic.ParameterValues?.Count  != 0)
				ReplaceParamValue(mainKinematic, Common.TOOL_OFFSET_D_TOOL_Z, 2, (double)newToolOffsetZValue);
		}

		private void UpdateOffsetForHandAxes(IKinematicsConfig toolKinematicsToRead, int activeHandAxes, double newToolOffsetXValue,double newToolOffsetYValue, double newToolOffsetZValue, double newToolOffsetCValue)
		{
			switch (activeHandAxes)
			{
				default: break;
				case 0: 										   //Default
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_X, 0, newToolOffsetXValue);
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_Y, 1, newToolOffsetYValue);
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_Z, 2, newToolOffsetZValue);
					break;
				case 1:											   //Default_Angle
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_X, 0,  newToolOffsetXValue);
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_Y, 1,  newToolOffsetYValue);
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_Z, 2, newToolOffsetZValue);
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_OFFSET_C,3, newToolOffsetCValue);
					break;
				case 2: 										   //MCP
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_LENGTH, 0, newToolOffsetZValue);
					break;
				case 3: 										   //TCP
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_OFFSET_X, 0,  newToolOffsetXValue);
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_OFFSET_Y, 1,  newToolOffsetYValue);
					ReplaceParamValue(toolKinematicsToRead, Common.TOOL_OFFSET_D_TOOL_OFFSET_Z, 2,  newToolOffsetZValue);
					break;
				//else nothing to change. this switch code written for quicker read. goal is to increase future maintenance.			
			}
		}

		private void ReplaceParamValue(IKinematicsConfig kinematicToRead, string parameterName, uint parameterId, double newValue)
		{
			//Get kinematic to edit
			var toolKinematicsToEdit = kinematicToRead != null && ReferenceEquals(kinematicToRead, GetMainKinematics(false)) ? GetMainKinematics(true) : GetToolKinematics(true);
			if (toolKinematicsToEdit == null)
				return;

			var parameters = kinematicToRead?.ParameterValues?.Where(p => p.Name.Equals(parameterName))?.ToArray(); //Collect all parameters with the specific name e.g. "D_TOOL_X"

			//If we don't have any parameters with the same name, simply insert the new parameter
			if (parameters == null || parameters.Length == 0)
			{
				var newParam = kinematicToRead?.CreateParameterValue(parameterName, parameterId, newValue.ToString(CultureInfo.CurrentCulture)); //Create new ParameterValue Object
				toolKinematicsToEdit.ParameterValues.Insert(Math.Min((int)parameterId, toolKinematicsToEdit.ParameterValues.Count), newParam); //Add the new Parameter Object
				return;
			}

			//Even if there may be multiple parameters with the same name, the first is taken. The handling of unique (not multiple) parameters is only defined in the GUI.
			var first = parameters.First();

			//Iterate through all parameter values in the list (all with the same name) and replace in tool kinematic. Could in theory be multiple values with the same name, but we don't
			//handle any kind of invalid state and simply take the first parameter with the name and ignore all others.
			foreach (var parameter in parameters)
				foreach (var parameterValue in toolKinematicsToEdit.ParameterValues.Where(p => p.Name.Equals(parameter.Name)).ToList()) //Could iterate longer or less than once according to the parameters found
					toolKinematicsToEdit.ParameterValues.Remove(parameterValue);

			//Create new ParameterValue Object and add the new Parameter Object with parameterName, even if there are multiple parameters in the list, take the first as reference.
			var newParameterValue = kinematicToRead.CreateParameterValue(first.Name, first.Id, newValue.ToString(CultureInfo.CurrentCulture)); 
			toolKinematicsToEdit.ParameterValues.Add(newParameterValue);
		}

		#endregion

		#region IObjectView overrides (equals, hashcode)
		//This handles the case that two editors are identical and tied to the same process
		//i.e. onlinestates are equal too.
		public override bool Equals(object obj)
		{
			var other = obj as RobotEditor;
			if (other == null) return false;

			return _projectHandle == other.ProjectHandle
					&& _robotObjectGuid.Equals(other.ObjectGuid)
					&& _onlineState.Equals(other._onlineState);
		}

		public override int GetHashCode()
		{
			return _projectHandle.GetHashCode()
					^ _robotObjectGuid.GetHashCode()
					^ _onlineState.GetHashCode();
		}

		#endregion	
		
		#region ICustomEditorObject implementation

		public IAxisGroupObject GetAxisGroupObject(bool bToModify)
		{
			return bToModify ? GetRobotObjectToModifyByEditor() : GetRobotObjectToRead();
		}

		public IKinematicsConfig GetMainKinematics(bool bToModify)
		{
			return bToModify ? GetRobotObjectToModifyByEditor()?.MainKinematics : GetRobotObjectToRead()?.MainKinematics;
		}

		public IKinematicsConfig GetToolKinematics(bool bToModify)
		{
			return bToModify ? GetRobotObjectToModifyByEditor()?.ToolKinematics : GetRobotObjectToRead()?.ToolKinematics;
		}

		#endregion

		#region IEditor implementation

		public int ProjectHandle { get { return _projectHandle; } }
		public Guid ObjectGuid { get { return _robotObjectGuid; } }

		public void SetObject(int projectHandle, Guid objectGuid)
		{
			var metaObjectStub = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);

			// Set the guid to the guid of the robotobject when the user sets us a robotobjecthandle
			// We naturally don't support it the other way round.
			if (typeof(IRobotObjectHandle).IsAssignableFrom(metaObjectStub.ObjectType))
				objectGuid = ((IRobotObjectHandle)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, metaObjectStub.ObjectGuid).Object).LinkedRobotObjectGuid;

			_metaObject = null;
			if (_onlineDevice != null)
				_onlineDevice.BeforeDeviceLogin -= BeforeDeviceLogin;
			_projectHandle = projectHandle;
			_onlineDevice = ElreViaHelper.GetOnlineDevice(_projectHandle);
			if (_onlineDevice != null)
				_onlineDevice.BeforeDeviceLogin += BeforeDeviceLogin;
			_robotObjectGuid = objectGuid;
			
			if (!IsDummy && !_editorIsInitialized)
			{
				EditorIsInitialized?.Invoke(this, null);
				_editorIsInitialized = true;
			}
		}
		
		public void Reload()
		{
			if (_reloading)
				return;

			_reloading = true;

			_metaObject = null;

			_kinematicTabPage.Reload();
			_advancedKinematicTabPage.Reload();
			_limitsTabPage.Reload();
			_baseTabPage.Reload();
			_toolTabPage.Reload();

			_reloading = false;
		}

		public void Save(bool bCommit)
		{
			_kinematicTabPage?.Save(bCommit);
			_advancedKinematicTabPage?.Save(bCommit);
			_limitsTabPage?.Save(bCommit);
			_baseTabPage?.Save(bCommit);
			_toolTabPage?.Save(bCommit);
			
			if (_metaObject != null && _metaObject.IsToModify)
			{
				APEnvironment.ObjectMgr.SetObject(_metaObject, bCommit, this);
				_metaObject = null;
			}
		}

		public IMetaObject GetObjectToRead()
		{
			if (_metaObject != null)
				return _metaObject;

			if (_robotObjectGuid == Guid.Empty)
				return null;

			// This call is neccessary because COATHA sometimes has an objectmanager request for the
			// robot editor, that does no longer exist in the object mgr.
			if (APEnvironment.ObjectMgr.ExistsObject(_projectHandle, _robotObjectGuid))
				_metaObject = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, _robotObjectGuid);

			return _metaObject;
		}

		public IRobotObject GetRobotObjectToRead()
		{
			return GetObjectToRead()?.Object as IRobotObject;
		}

		public IMetaObject GetObjectToModify()
		{
			if (_metaObject != null && _metaObject.IsToModify)
				return _metaObject;

			if (_robotObjectGuid == Guid.Empty)
				return null;
			
			if (APEnvironment.ObjectMgr.ExistsObject(_projectHandle, _robotObjectGuid))
			{
				try
				{
					return (_metaObject = APEnvironment.ObjectMgr.GetObjectToModify(_projectHandle, _robotObjectGuid));
				}
				catch(ObjectAlreadyInUseException)
				{}
			}
			else
				return null;
			return null;
		}

		public IEditor Editor { get { return this; } }

		#endregion

		#region IEditor empty implementation (nothing to do here)
		
		public int ComparePositions(long nPosition1, long nPosition2)
		{
			return 0;
		}

		public void GetSelection(out long nPosition, out int nLength)
		{
			nPosition = 0;
			nLength = 0;
		}

		public void Mark(long nPosition, int nLength, object tag)
		{
			// nothing to do here
		}

		public void Select(long nPosition, int nLength)
		{
			// nothing to do here
		}

		public void UnmarkAll(object tag)
		{
			// nothing to do here
		}

		#endregion

		#region IHasOnlineMode implementation

		public bool SelectOnlineState(IOnlineUIServices uiServices, out OnlineState onlineState)
		{
			if (uiServices == null)
				throw new ArgumentNullException(nameof(uiServices));

			onlineState = new OnlineState();

			try
			{
				return uiServices.SelectOnlineState(Editor.ProjectHandle, Editor.ObjectGuid, out onlineState);
			}
			catch (InvalidObjectGuidException)
			{
				if (Editor.ObjectGuid != Guid.Empty)
					APEnvironment.Engine?.MessageService?.Warning(
						string.Format(Resources.Resources.Error_FailedToSelectOnlineState_Message, this.Editor.ObjectGuid));
				return false;
			}
		}

		public OnlineState OnlineState
		{
			get { return _onlineState; }
			set
			{
				// If either our online application or the instance path is empty, assume that the
				// application has been reset. Therefore reset the online application.
				if (value.OnlineApplication == Guid.Empty || value.InstancePath == null)
					value.OnlineApplication = Guid.Empty;

				_onlineState = value;
				APEnvironment.Engine?.Frame?.UpdateCaption(this);
			}
		}

		#endregion

		#region IStandardCommandTarget implementation

		public bool CanExecuteStandardCommand(Guid commandGuid)
		{
			return false;
		}

		public void ExecuteStandardCommand(Guid commandGuid)
		{ }

		#endregion

		#region Overriden methods Dispose, OnHandleDestroyed

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (VerticalTabControl?.TabPages != null && !VerticalTabControl.IsDisposed)
					foreach (var o in VerticalTabControl.TabPages)
						((TabPage) o).Dispose();

				if (VerticalTabControl?.TabPages != null && !VerticalTabControl.IsDisposed)
				VerticalTabControl.TabPages.Clear();

				if (_toolTabPage != null && !_toolTabPage.IsDisposed)
					_toolTabPage.Dispose();

				if (_onlineDevice != null)
					_onlineDevice.BeforeDeviceLogin -= BeforeDeviceLogin;
				APEnvironment.LanguageModelMgr.BeforeCompile -= LanguageModelMgrOnBeforeCompile;

				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			_kinematicTabPage.MainKinematicChanged -= KinematicTabPageOnMainKinematicChanged;
			_advancedKinematicTabPage.ToolKinematicChanged -= AdvancedKinematicTabPageOnToolKinematicChanged;
			base.OnHandleDestroyed(e);
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RobotEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Name = "RobotEditor";
			this.Size = new System.Drawing.Size(1215, 856);
			this.ResumeLayout(false);
		}

		#endregion


		private IContainer components;
	}

	[TypeGuid(ClassGuid)]
	public class RobotEditorFactory : IModelessEditorViewFactory
	{
		public const string ClassGuid = "{CCF6F86D-2FB8-4A45-8ECC-84655B1E4311}";

		public string Name { get { return Resources.Resources.RobotEditorName; } }

		public string Description { get { return Resources.Resources.RobotEditorDescription; } }

		public Icon SmallIcon { get { return new Icon(Resources.Resources.robot, new Size(16, 16)); } }
		public Icon LargeIcon { get { return Resources.Resources.robot; } }

		public bool AcceptsObjectType(Type objectType, Type[] embeddedObjectTypes)
		{
			return typeof(IRobotObject).IsAssignableFrom(objectType) || typeof(IRobotObjectHandle).IsAssignableFrom(objectType);
		}
		
		public IEditorView Create()
		{
			var editor = new RobotEditor();
			editor.InitAndAddTabPages();
			return editor;
		}
	}   
}
