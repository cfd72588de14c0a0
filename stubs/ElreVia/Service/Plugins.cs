// Stands in for the ElreVia IDE's API (its plug-in namespaces: ProjectArchive, LibManObject, NavigatorControl, POUEditor,
// POUObject, TaskConfig, ApplicationObject and the other object kinds): the members 006 calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace _3S.ElreVia.ProjectArchive
{
	public enum PromptOverwriteResult
	{
		ACTION_OVERWRITE,
	}

	public enum PromptErrorResult
	{
	}

	public interface IProjectArchiveItem
	{
		IProjectArchiveCategory Category { get; }

		string Id { get; }
	}

	public interface IProjectArchiveCategory
	{
		string Name { get; }

		bool SelectByDefault { get; }

		string[] GetArchiveItemIds(int projectHandle);

		string GetArchiveItemDisplayName(string itemId);
	}

	/// <summary>An archive item: an item id of a category.</summary>
	public class ProjectArchiveItem : IProjectArchiveItem
	{
		public ProjectArchiveItem(IProjectArchiveCategory category, string itemId)
		{
			Category = category;
			Id = itemId;
		}

		public IProjectArchiveCategory Category { get; }

		public string Id { get; }
	}

	public interface IExtractProjectArchiveNotifyHandler
	{
		PromptOverwriteResult PromptOverwrite(string itemOrFile, string additionalText);

		PromptErrorResult PromptError(string itemOrFile, string reason);
	}

	public interface IProjectArchiveService5
	{
		void CreateArchiveFile(int projectHandle, bool includeProjectFile, List<IProjectArchiveItem> items, string[] additionalFiles, string comment, Stream archiveStream);

		void ExtractArchiveFile(Stream archiveStream, string projectPath, List<IProjectArchiveItem> items, object reserved, IExtractProjectArchiveNotifyHandler notifyHandler);

		void LoadArchiveFile(Stream archiveStream, out string comment, out IProjectArchiveItem[] items, out string[] additionalFiles, out bool containsProject);
	}
}

namespace _3S.ElreVia.LibManObject
{
	public interface IManagedLibraryRepository
	{
	}

	public interface IManagedLibraryManager
	{
		int RepositoryCount { get; }

		IManagedLibrary[] GetAllLibraries(bool includeHidden);

		IManagedLibraryRepository GetRepository(int index);

		IManagedLibrary InstallLibrary(IManagedLibraryRepository repository, string path);
	}

	public interface ILibraryLoader8
	{
		string[] GetReferencedLibraries(int projectHandle, Guid applicationObjectGuid, string title, string company);

		void ParseDisplayName(string displayName, out string title, out string version, out string company);

		void LoadLibrary(string displayName, int projectHandle, Guid applicationObjectGuid, bool asPlaceholder = false);
	}

	public partial interface IManagedLibrary
	{
		string DisplayName { get; }

		string Title { get; }

		string Company { get; }

		Version Version { get; }

		string DefaultNamespace { get; }

		string[] Dependencies { get; }
	}
}

namespace _3S.ElreVia.NavigatorControl
{
	public interface INavigatorControl
	{
	}

	public interface INavigatorControl3 : INavigatorControl
	{
		_3S.ElreVia.Core.Objects.ISVNode[] AllSVNodes { get; }

		_3S.ElreVia.Core.Objects.ISVNode[] SelectedSVNodes { get; set; }

		void Expand(Guid objectGuid);
	}
}

namespace _3S.ElreVia.POUEditor
{
	public interface IPOUEditor
	{
		_3S.ElreVia.Core.Views.IEditorView ImplementationEditorView { get; }
	}
}

namespace _3S.ElreVia.POUObject
{
	public interface IPOUObject : _3S.ElreVia.Core.Objects.IObject
	{
		_3S.ElreVia.VarDeclObject.IVarDeclObject Interface { get; }

		_3S.ElreVia.Core.Objects.IObject Implementation { get; set; }
	}

	public interface IPOUMethodObject : _3S.ElreVia.Core.Objects.IObject
	{
		_3S.ElreVia.Core.Objects.IObject Interface { get; }

		_3S.ElreVia.Core.Objects.IObject Implementation { get; set; }
	}

	public interface IInterfaceMethodObject
	{
	}
}

namespace _3S.ElreVia.TaskConfig
{
	public enum KindOfTask
	{
		Cyclic,
		Freewheeling,
	}

	public partial interface ITaskConfigObject
	{
	}

	public interface IPouObject
	{
		string Name { get; }
	}

	public interface IPouList : System.Collections.IEnumerable
	{
		bool Contains(string name);

		void Add(IPouObject pou);

		bool Remove(IPouObject pou);
	}

	public partial interface ITaskObject : _3S.ElreVia.Core.Objects.IObject
	{
		string Interval { get; set; }

		string Priority { get; set; }

		KindOfTask KindOf { get; set; }

		IPouList POUs { get; }

		IPouObject CreatePOU(string name);
	}
}

namespace _3S.ElreVia.ApplicationObject
{
	public interface IApplicationObject : _3S.ElreVia.Core.Objects.IObject
	{
	}
}

namespace _3S.ElreVia.PlcLogicObject
{
	public interface IPlcLogicObject
	{
	}
}

namespace _3S.ElreVia.VarDeclObject
{
	public partial interface ITextVarDeclObject
	{
		_3S.ElreVia.TextDocument.ITextDocument TextDocument { get; }
	}
}

namespace _3S.ElreVia.STObject
{
	public interface ISTImplementationObject
	{
		_3S.ElreVia.TextDocument.ITextDocument TextDocument { get; }
	}
}

namespace _3S.ElreVia.ImplementationObject
{
	public interface IImplementationObjectFactory
	{
		_3S.ElreVia.Core.Objects.IObject Create();
	}
}

namespace _3S.ElreVia.GVLObject
{
	public interface IGVLObject : _3S.ElreVia.Core.Objects.IObject
	{
		_3S.ElreVia.Core.Objects.IObject Interface { get; }
	}
}

namespace _3S.ElreVia.DUTObject
{
	public interface IDUTObject
	{
		_3S.ElreVia.VarDeclObject.IVarDeclObject Interface { get; }
	}
}

namespace _3S.ElreVia.PropertyObject
{
	public interface IPropertyObject
	{
	}

	public interface IInterfacePropertyObject
	{
	}

	public interface IPropertyAccessorObject
	{
	}
}

namespace _3S.ElreVia.TextList
{
	public interface ITextListEnumerationObject
	{
		_3S.ElreVia.VarDeclObject.IVarDeclObject Interface { get; }
	}
}

namespace _3S.ElreVia.DataSourcesObject
{
	public interface IDataSourceController
	{
		bool GetDataSourceState(int projectHandle, Guid objectGuid, out DataSourceState state);
	}

	public interface IDataSourceObject
	{
	}

	public interface IDataSourcesObject
	{
	}

	[Flags]
	public enum DataSourceState
	{
		Ok = 0x1,
		ConnectionVerified = 0x2,
		NoLicense = 0x4,
	}
}

namespace _3S.ElreVia.ObjectCommands
{
	public interface INativeXmlExportService2
	{
	}

	public interface INativeXmlImportService2
	{
		void Import(_3S.ElreVia.Core.Objects.IPSNode parentNode, string[] files, Func<_3S.ElreVia.Core.Objects.ISVObjectStreamEntry[], _3S.ElreVia.Core.Objects.ISVObjectStreamEntry[]> selectEntries, object reserved);
	}
}

namespace _3S.ElreVia.CodeMeter
{
	public sealed class CodeMeterDongle : IDisposable
	{
		/// <summary>The stand-in finds no dongle: it always refuses.</summary>
		public static CodeMeterDongle FindByProductCode(uint firmCode, uint productCode, bool a, bool b)
		{
			throw new InvalidOperationException("No CodeMeter dongle found.");
		}

		public void Dispose()
		{
		}
	}
}

namespace _3S.ElreVia.TextDocument
{
	public partial interface ITextDocument
	{
		string Text { get; set; }
	}
}
