// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core and its Commands, ComponentModel, Licensing, Messages, Options and
// LanguageModel namespaces): the engine, commands, dependency injection and services that 006 calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Drawing;

namespace _3S.ElreVia.Core
{
	public enum PromptChoice
	{
	}

	public enum PromptResult
	{
	}

	public enum ProjectAttributes
	{
		ReadOnly,
		ProvidesLanguageModel,
	}

	public enum ProjectWriteProtectionMode
	{
		NotProtected,
	}

	public class CommandExecutingEventArgs : EventArgs
	{
		public CommandExecutingEventArgs(Guid commandGuid, Commands.ICommand command, string[] batchArguments)
		{
			CommandGuid = commandGuid;
			Command = command;
			BatchArguments = batchArguments;
		}

		public Guid CommandGuid { get; }

		public Commands.ICommand Command { get; }

		public string[] BatchArguments { get; }

		public Exception Exception { get; private set; }

		public void Cancel(Exception exception)
		{
			Exception = exception;
		}
	}

	public class CommandExecutedEventArgs : EventArgs
	{
		public CommandExecutedEventArgs(Guid commandGuid, Commands.ICommand command, string[] batchArguments, bool cancelled, Exception exception)
		{
			CommandGuid = commandGuid;
			Command = command;
			BatchArguments = batchArguments;
			ExcecutionCancelled = cancelled;
			Exception = exception;
		}

		public Guid CommandGuid { get; }

		public Commands.ICommand Command { get; }

		public string[] BatchArguments { get; }

		public bool ExcecutionCancelled { get; }

		public Exception Exception { get; }
	}

	public delegate void PrimaryProjectSwitchedEventHandler(IProject oldProject, IProject newProject);

	public partial interface IProjectManager
	{
		event PrimaryProjectSwitchedEventHandler PrimaryProjectSwitched;

		IProject PrimaryProject { get; }

		IProject GetProjectByHandle(int handle);

		IProject OpenProject(string path);

		IProject CreateProject(string path);

		void CloseProject(IProject project);
	}

	public interface IEditorManager
	{
		Objects.IEditor[] GetEditors();

		Objects.IEditor[] GetEditors(int projectHandle, Guid objectGuid);

		void AddEditor(Objects.IEditor editor);

		void SaveEditor(Objects.IEditor editor, bool commit);

		void CloseEditor(Objects.IEditor editor);
	}

	public interface IOEMCustomization
	{
		string ProductPathComponent { get; }

		bool HasValue(string section, string key);

		object GetValue(string section, string key);

		string GetStringValue(string section, string key);
	}

	public partial interface IProject
	{
		int Handle { get; }

		string Path { get; }

		bool Dirty { get; }

		Guid ActiveApplication { get; set; }

		Objects.ISVNode[] SelectedSVNodes { get; set; }

		bool HasAttribute(ProjectAttributes attribute);

		void SelectSVNode(Objects.ISVNode node, bool addToSelection);

		void SelectSVNodes(Objects.ISVNode[] nodes, bool addToSelection);

		void DeselectSVNode(Objects.ISVNode node);

		void DeselectSVNodes(Objects.ISVNode[] nodes);

		void Save();

		void SaveAs(string path);
	}

	public interface IProject6 : IProject
	{
		ProjectWriteProtectionMode GetWriteProtectionMode();

		bool IsConcurrentlyUsed(out string user, out string machine, out int processId);
	}

	public interface IEngine5
	{
		object CommandManager { get; }

		IProjectManager Projects { get; }

		IEditorManager EditorManager { get; }

		Views.IFrame Frame { get; set; }

		IMessageService2 MessageService { get; }

		IOEMCustomization OEMCustomization { get; }

		string SettingsFolder { get; }

		event Action UIReady;

		void Initialize();

		void Shutdown();

		void ReportUIReady();
	}

	public interface IMessageService2
	{
		void Error(string stMessage);

		void Warning(string stMessage);

		void Information(string stMessage);

		PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult);

		PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection);

		PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey);

		void ResetStoredResult(string stStoredResultKey);

		void Error(string stMessage, string stMessageKey, params object[] messageArguments);

		void Warning(string stMessage, string stMessageKey, params object[] messageArguments);

		void Information(string stMessage, string stMessageKey, params object[] messageArguments);

		PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stMessageKey, params object[] messageArguments);

		PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, string stMessageKey, params object[] messageArguments);

		PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, string stMessageKey, params object[] messageArguments);

		int MultipleChoicePrompt(string stMessage, string[] options, int nInitialSelection, bool bCancellable, string stMessageKey, params object[] messageArguments);

		void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs);

		void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs);

		void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs);

		PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs);

		PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs);

		PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs);

		void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);

		void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);

		void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);

		PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);

		PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);

		PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);

		int MultipleChoicePromptWithDetails(string stMessage, string[] options, int nInitialSelection, bool bCancellable, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);

		PromptResult PromptWithCustomControls(string stMessage, ICustomControlProvider controlProvider, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments);
	}

	public interface IMessageService6 : IMessageService2
	{
	}

	public interface IOEMCustomizationProvider
	{
		bool HasValue(string section, string key);

		object GetValue(string section, string key);
	}

	public interface ICommandManager12
	{
		event EventHandler<CommandExecutingEventArgs> CommandExecuting;

		event EventHandler<CommandExecutedEventArgs> CommandExecuted;

		Commands.ICommand[] Commands { get; }

		Commands.ICommand GetCommand(Guid commandGuid);

		Commands.ICommand GetBatchCommand(string[] tokens);

		Commands.ICommand[] GetCommands(Guid categoryGuid);

		Commands.ICommandCategory GetCategory(Guid categoryGuid);

		bool GetCommandEnabled(Guid commandGuid);

		bool IsCommandVisible(Guid commandGuid, bool contextMenu);

		void ExecuteCommand(Guid commandGuid, string[] batchArguments);

		void ExecuteTextCommand(Guid commandGuid, string text, bool invokedByContextMenu);

		string[] CreateStandardCommandBatchArguments(Guid commandGuid, bool invokedByContextMenu);

		string[] CreateToggleCommandBatchArguments(Guid commandGuid, bool invokedByContextMenu);

		string[] CreateListCommandBatchArguments(Guid commandGuid, int index, bool invokedByContextMenu);
	}

	public interface IArchiveReader
	{
		void Initialize(System.IO.Stream stream);

		Objects.IArchivable Load();
	}

	public interface IArchiveWriter
	{
		void Initialize(System.IO.Stream stream, System.Text.Encoding encoding);

		void Save(Objects.IArchivable archivable);
	}

	public interface ICustomControlProvider
	{
	}
}

namespace _3S.ElreVia.Core.Commands
{
	public partial interface ICommand
	{
		string Name { get; }

		string Description { get; }

		string ToolTipText { get; }

		Icon SmallIcon { get; }

		Icon LargeIcon { get; }

		string[] BatchCommand { get; }

		Guid Category { get; }
	}

	public interface ICommandCategory
	{
		string Text { get; }

		string Description { get; }
	}

	public interface IStandardCommand : ICommand
	{
		string[] CreateBatchArguments();
	}

	public interface IStandardCommand2 : IStandardCommand
	{
		string[] CreateBatchArguments(bool invokedByContextMenu);
	}

	public interface IToggleCommand : ICommand
	{
		bool Checked { get; }

		bool RadioCheck { get; }

		string[] CreateBatchArguments();
	}

	public interface IToggleCommand2 : IToggleCommand
	{
		string[] CreateBatchArguments(bool invokedByContextMenu);
	}

	public interface IListCommand : ICommand
	{
		string[] Subcommands { get; }

		string[] CreateBatchArguments(int index);

		void ExecuteBatch(string[] batchArguments);
	}

	public interface IListCommand2 : IListCommand
	{
		string[] CreateBatchArguments(int index, bool invokedByContextMenu);
	}

	public interface IListCommand3 : IListCommand2
	{
		Icon[] SubcommandIcons { get; }
	}

	public interface IListCommand4 : IListCommand3
	{
		int DefaultIndex { get; }
	}
}

namespace _3S.ElreVia.Core.ComponentModel
{
	public interface IDependencyInjectable
	{
		void InjectionComplete();
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectSingleInstanceAttribute : Attribute
	{
		public bool Shared { get; set; }

		public bool Optional { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectSpecificInstanceAttribute : Attribute
	{
		public InjectSpecificInstanceAttribute(string typeGuid)
		{
			TypeGuid = new Guid(typeGuid);
		}

		public Guid TypeGuid { get; }

		public bool Shared { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectMultipleInstancesAttribute : Attribute
	{
		public bool Shared { get; set; }

		public bool Optional { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectFrameFormAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class InjectActiveProfileAttribute : Attribute
	{
	}

	public interface ISharedSingleInstanceProvider<T>
	{
		T Value { get; }
	}

	public interface ISingleInstanceProvider<T>
	{
		T Create();
	}

	public interface ISharedMultipleInstancesProvider<T>
	{
		IEnumerable<T> Value { get; }
	}

	public interface IMultipleInstancesProvider<T>
	{
		IEnumerable<T> Create();
	}

	public interface IProfileInformation
	{
		string ProfileName { get; }
	}
}

namespace _3S.ElreVia.Core.Components
{
	public class PlugInInformation
	{
		public string[] LicenseProtectionData { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }

		public string Company { get; set; }
	}
}

namespace _3S.ElreVia.Core.Licensing
{
	public interface ILicensingInitializationReporter
	{
	}

	public class RequiredLicenseInfo
	{
		public RequiredLicenseInfo(uint firmCode, uint productCode, string title, string description, string company, string iw, string helpFileUrl, bool optional)
		{
			FirmCode = firmCode;
			ProductCode = productCode;
			Title = title;
		}

		public uint FirmCode { get; }

		public uint ProductCode { get; }

		public string Title { get; }
	}

	public enum MissingLicenseDialogUsage
	{
		Start,
	}

	public enum MissingLicenseDialogResult
	{
		Continue,
		Ignore,
		Cancel,
	}

	/// <summary>The IDE's dialog that lists the missing licences; the stand-in shows none and answers Ignore.</summary>
	public class MissingLicenseDialog
	{
		public bool ShowInTaskbar { get; set; }

		public bool ShowIcon { get; set; }

		public MissingLicenseDialogResult Result { get; private set; } = MissingLicenseDialogResult.Ignore;

		public void Initialize(List<RequiredLicenseInfo> missingLicenses, MissingLicenseDialogUsage usage)
		{
		}

		public System.Windows.Forms.DialogResult ShowDialog() => System.Windows.Forms.DialogResult.Cancel;
	}
}

namespace _3S.ElreVia.Core.Messages
{
	public interface IMessageCategory
	{
	}

	public interface IMessageStorage3
	{
		IMessageCategory[] Categories { get; }
	}

	public interface IMessageServiceWithKeys
	{
	}
}

namespace _3S.ElreVia.Core.Options
{
	public interface IOptionStorage
	{
	}
}

namespace _3S.ElreVia.Core.LanguageModel
{
	public interface ILanguageModelManager17
	{
		bool IsExcludedFromBuild(int projectHandle, Guid objectGuid);

		IScanner CreateScanner(string text);

		IScanner CreateScanner(string text, bool a, bool b, bool c, bool d);
	}

	public interface ICodeIndicatorService
	{
		CodeIndicatorState GetState(Objects.IMetaObjectStub metaObjectStub);
	}

	public enum CodeIndicatorState
	{
		None,
		HasObsolete,
		HasUnused,
	}

	public enum TokenType
	{
		Identifier,
		Eof,
		Operator,
	}

	public interface IToken
	{
		TokenType Type { get; }
	}

	public interface IScanner
	{
		TokenType GetNext(out IToken token);

		Operator GetOperator(IToken token);
	}
}
