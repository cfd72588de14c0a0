using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;
using Zallevia.Robotics.Robot.RobotObject;
// ReSharper disable InconsistentNaming

namespace Zallevia.Robotics.Robot.ConfigurationTabs
{
	public class TabItemViewModel : ObservableBase, ICustomErrorMessages, IStructuredLanguageModelProvider
	{
		private bool _isModificationEnabled;
		private string _title;

		public bool IsModificationEnabled
		{
			get => _isModificationEnabled;
			set
			{
				// Assigning the current value again raises no change notification.
				if (_isModificationEnabled == value) return;

				_isModificationEnabled = value;
				OnPropertyChanged(nameof(IsModificationEnabled));
			}
		}

		public string Title
		{
			get => _title;
			set
			{
				_title = value;
				OnPropertyChanged(nameof(Title));
			}
		}

		/// <summary>
		/// A new GUID is created for every instance; the attributes mark it for serialization under
		/// "ErrorGvlGuid" and duplication by reference.
		/// </summary>
		[DefaultSerialization("ErrorGvlGuid")]
		[StorageVersion("0.0.0.1")]
		[DefaultDuplication(DuplicationMethod.TakeReference)]
		public Guid ErrorGvlGuid = Guid.NewGuid();

		private readonly int _projectHandle;
		protected readonly RobotEditor Editor;

		/// <summary>
		/// The initial IsModificationEnabled value comes from a lifted bool. With no device, the ?.
		/// gives null, ! keeps it null and ?? makes it false, so editing is off. A connected device
		/// gives !true, which is false. A disconnected device gives !false, which is true.
		/// </summary>
		protected TabItemViewModel(RobotEditor editor)
		{
			_projectHandle = editor.ProjectHandle;
			Editor = editor;
			ErrorMessages = new Dictionary<string, string>();

			// Modification is only enabled while the device is not connected.
			IsModificationEnabled = !ElreViaHelper.GetOnlineDevice(_projectHandle)?.IsConnected ?? false;
			var onlDevice = ElreViaHelper.GetOnlineDevice(_projectHandle);
			if (onlDevice != null)
			{
				onlDevice.AfterDeviceLogin += OnDeviceOnlineStateChange;
				onlDevice.AfterDeviceLogout += OnDeviceOnlineStateChange;
			}

			// Subscribe to the BeforeCompile event to put the language model before compiling.
			APEnvironment.LanguageModelMgr.BeforeCompile += LanguageModelMgrOnBeforeCompile;
		}

		/// <summary>
		/// The flag is updated only when the sender is an IOnlineDevice. The visibility hook runs
		/// on every login or logout either way.
		/// </summary>
		private void OnDeviceOnlineStateChange(object sender, OnlineEventArgs unused)
		{
			if (sender is IOnlineDevice device)
			{
				// Enable the editors only when not connected.
				IsModificationEnabled = !device.IsConnected;
			}
			ReloadControlVisibility();
		}

		/// <summary>
		/// Empty hook that derived tabs override to show or hide controls after an online state
		/// change.
		/// </summary>
		protected virtual void ReloadControlVisibility() { }

		internal protected void PrepareDispose()
		{
			ErrorMessages?.Clear();
			APEnvironment.LanguageModelMgr.BeforeCompile -= LanguageModelMgrOnBeforeCompile;

			// The device is looked up again by project handle; when none is found, nothing more
			// is done.
			var onlDevice = ElreViaHelper.GetOnlineDevice(_projectHandle);
			if (onlDevice == null)
				return;

			onlDevice.AfterDeviceLogin -= OnDeviceOnlineStateChange;
			onlDevice.AfterDeviceLogout -= OnDeviceOnlineStateChange;
		}

		/// <summary>
		/// Collection of error messages that are added to the language model.
		/// </summary>
		public Dictionary<string, string> ErrorMessages { get; set; }

		/// <summary>
		/// Returns an empty string when there are no messages or the robot settings object name
		/// cannot be read.
		/// </summary>
		private string GetDeclarationSnippetForErrorGvl()
		{
			if (ErrorMessages == null || ErrorMessages.Count <= 0)
			{
				return string.Empty;
			}
			string rbtSettingsObjectName = Editor?.Editor?.GetObjectToRead()?.Name;
			if (rbtSettingsObjectName == null)
			{
				return string.Empty;
			}
			var snippet = new StringBuilder();
			// Global variables with only messages.
			snippet.AppendLine(@"{attribute '" + CompileAttributes.ATTRIBUTE_LINK_ALWAYS + @"'}");
			snippet.AppendLine("VAR_GLOBAL");
			// Only the dictionary values are written; the keys just keep one message per property.
			// For example, an object named R with one message M produces the line: {error 'R: M'
			// show_precompile show_compile}.
			snippet.AppendLine(@"{messageguid '" + Editor.ObjectGuid + @"'}{p 0}");
			foreach (KeyValuePair<string, string> entry in ErrorMessages)
			{
				snippet.AppendLine(@"{error '" + rbtSettingsObjectName + ": " + entry.Value + @"' show_precompile show_compile}");
			}
			snippet.AppendLine("END_VAR");
			return snippet.ToString();
		}

		private void LanguageModelMgrOnBeforeCompile(object sender, CompileEventArgs e)
		{
			try
			{
				// Any exception, including a closed project handle, is swallowed so that compiling
				// is never interrupted by this view model.
				APEnvironment.LanguageModelMgr.PutLanguageModel(this, false);
			}
			catch (InvalidProjectHandleException)
			{
				// The handle is closed: Do nothing
			}
			catch (Exception)
			{
				// Other exceptions are ignored.
			}
		}

		/// <summary>
		/// returns language model as StructuredText
		/// </summary>
		/// <returns></returns>
		public string GetLanguageModel()
		{
			return GetDeclarationSnippetForErrorGvl();
		}
	}
}
