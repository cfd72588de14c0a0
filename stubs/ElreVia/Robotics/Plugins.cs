// Stands in for the ElreVia IDE's API (task configuration, POU and declaration objects, declaration editors, object
// manager utilities, libraries, devices, visualisation styles and the navigator) as far as Zallevia.Robotics (008) calls it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.TaskConfig
{
	public interface ITaskWatchdog
	{
		bool Enabled { get; set; }

		string Time { get; set; }

		string TimeUnit { get; set; }

		string Sensitivity { get; set; }
	}

	public partial interface ITaskObject
	{
		string Name { get; }

		string IntervalUnit { get; set; }

		ITaskWatchdog Watchdog { get; }
	}

	public interface ITaskObject3 : ITaskObject
	{
		bool Implicit { get; set; }

		bool WithinSPSTimeSlicing { get; set; }

		int Core { get; set; }
	}

	public interface ITaskObject6 : ITaskObject3
	{
		string TaskGroup { get; set; }
	}

	public partial interface ITaskConfigObject : IObject
	{
		ITaskObject[] Tasks { get; }
	}

	public interface ITaskConfigObject6 : ITaskConfigObject
	{
	}

	public interface ITargetTaskInfo
	{
	}

	public interface ITargetTaskInfo9 : ITargetTaskInfo
	{
		bool MultiCore { get; }
	}

	public interface ITaskGroup
	{
		string Groupname { get; set; }

		int Core { get; set; }
	}

	public interface ITaskConfigObject7 : ITaskConfigObject6
	{
		ITargetTaskInfo GetITargetTaskInfo();

		ITaskGroup GetTaskGroup(string groupName);

		ITaskGroup CreateTaskGroup();

		void SetTaskGroups(ITaskGroup[] taskGroups);
	}
}

namespace _3S.ElreVia.ImplementationObject
{
	public interface IImplementationObject : IObject
	{
	}
}

namespace _3S.ElreVia.VarDeclObject
{
	public partial interface ITextVarDeclObject
	{
		IObject OwnerObject { get; set; }
	}
}

namespace _3S.ElreVia.IECTextEditor
{
	using _3S.ElreVia.TextDocument;

	public interface ITextDocumentProvider
	{
		ITextDocument GetTextDocument(IObject obj);
	}
}

namespace _3S.ElreVia.TabularDeclarationEditor
{
	using _3S.ElreVia.IECTextEditor;

	public enum SwitchableDeclarationEditorMode
	{
		Tabular,
		Text,
	}

	public enum UnresolvedDeclarationContext
	{
		GlobalVarList,
	}

	public interface ISwitchableDeclarationEditor : IEditor
	{
		SwitchableDeclarationEditorMode Mode { get; set; }

		Control Control { get; }

		void Initialize(IEditor owner, Icon smallIcon, Icon largeIcon, ITextDocumentProvider textDocumentProvider, UnresolvedDeclarationContext context);
	}
}

namespace _3S.ElreVia.ObjectManagerUtilities
{
	public interface IObjectManagerUtilities
	{
		int GetChildObjectCount(IObject parentObject, Type childObjectType);
	}

	public interface IObjectManagerUtilities3 : IObjectManagerUtilities
	{
		IMetaObjectStub[] GetAllMetaObjectStubs(int projectHandle, Type objectType);

		IMetaObjectStub[] GetAllMetaObjectStubs(int projectHandle, Type objectType, Guid parentObjectGuid);

		IMetaObjectStub FindOwningObject(int projectHandle, Guid objectGuid, Type ownerType);

		IMetaObject FindObject(int projectHandle, Type objectType, string name);
	}
}

namespace _3S.ElreVia.LibManObject
{
	public interface ILibraryLoader
	{
	}

	public interface ILibraryLoader14 : ILibraryLoader, ILibraryLoader8
	{
		Guid DefaultPlaceholderResolverTypeGuid { get; }

		string[] GetReferencedLibraries(int projectHandle, Guid applicationObjectGuid, string title, string company, bool bRecursive, bool bPlaceholders);

		void LoadPlaceholderLibrary(string placeholderName, string displayName, int projectHandle, Guid applicationObjectGuid, Guid resolverTypeGuid, bool bOverwrite);
	}
}

namespace _3S.ElreVia.DeviceObject
{
	public interface IDeviceObject16 : IDeviceObject
	{
		Guid GetBusTask(out string busTaskName);
	}
}

namespace _3S.ElreVia.VisualStyles
{
	public interface IStyleListItem
	{
		string DisplayNameToStore { get; }
	}

	public interface IStyleListHelper3
	{
		IStyleListItem[] GetAllAvailableStyles(string filter, bool bIncludeAll);
	}
}

namespace _3S.ElreVia.NavigatorControl
{
	public delegate bool NavigatorControlFilterCallback(INavigatorControl control, IMetaObjectStub metaObject, object tag);

	public delegate void NavigatorRenderingCallback(INavigatorControl control, IMetaObjectStub metaObject, object tag);

	public interface INavigatorControlExtension
	{
		NavigatorControlFilterCallback GetAdditionalFilterCallback(INavigatorControl control);

		NavigatorRenderingCallback GetAdditionalRenderingCallback(INavigatorControl control);
	}
}
