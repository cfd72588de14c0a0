// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core, .Core.Objects, .Core.Views, .Core.LanguageModel, .NavigatorControl,
// .ToolBox, .VarDeclObject, .DeviceObject, .PropertyView): what the WPF views of
// the ELREVIA tool (007) call of the IDE beyond what the other stand-ins hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Objects
{
	/// <summary>The IDE asks for the password of an encrypted project; the handler answers in these arguments.</summary>
	public class PromptEncryptionPasswordEventArgs : EventArgs
	{
		public string Password { get; set; }

		public bool Cancel { get; set; }
	}
}

namespace _3S.ElreVia.Core.Views
{
	public interface IMenuItemBase
	{
	}

	public partial interface IPopupMenuItem : IMenuItemBase
	{
		string DefaultName { get; }
	}

	public interface IPopupMenuItem2 : IPopupMenuItem
	{
		new IEnumerable<IMenuItemBase> Items { get; }

		string GetLocalizedText(CultureInfo culture, bool removeMnemonic);
	}

	public interface ISeparatorMenuItem : IMenuItemBase
	{
	}
}

namespace _3S.ElreVia.NavigatorControl
{
	public interface INavigatorDragData
	{
		int SourceProcessHandle { get; }

		int SourceProjectHandle { get; }

		Guid SourceStructuredViewGuid { get; }

		Guid[] ObjectGuids { get; }
	}
}

namespace _3S.ElreVia.ToolBox
{
	public interface IToolBoxView
	{
	}
}

namespace _3S.ElreVia.Core
{
	public delegate void ProjectEventHandler(IProject project);

	public partial interface IProject
	{
		event ProjectEventHandler SelectionChanged;
	}

	/// <summary>An operation the user cancelled, to be ended without a message.</summary>
	public class SilentOperationCancelledException : OperationCanceledException
	{
	}
}

namespace _3S.ElreVia.Core.Objects
{
	public enum PasteFolderHandling
	{
		KeepAlways,
	}

	public class ObjectsSkippedEventArgs : EventArgs
	{
		public ObjectsSkippedEventArgs(string[] objectNames)
		{
			ObjectNames = objectNames;
		}

		public string[] ObjectNames { get; }
	}

	public interface IStructuredView2 : IStructuredView
	{
		void PasteFromStream(ISVNode targetNode, Stream stream, Guid archiveReaderGuid, EventHandler<PSPasteEventArgs> pasteHandler,
			EventHandler<PSPasteConflictEventArgs> pasteConflictHandler, EventHandler<ObjectsSkippedEventArgs> objectsSkippedHandler);
	}

	public interface IStructuredView7 : IStructuredView2
	{
		void PasteFromStream(ISVNode targetNode, Stream stream, Guid archiveReaderGuid, EventHandler<PSPasteEventArgs> pasteHandler,
			EventHandler<PSPasteConflictEventArgs> pasteConflictHandler, EventHandler<ObjectsSkippedEventArgs> objectsSkippedHandler, PasteFolderHandling folderHandling);
	}

	public interface ISVInterceptionProvider4
	{
		void RaiseNodesDragOver(IStructuredView structuredView, SVNodesDragOverEventArgs e);

		void RaiseNodesDragDrop(IStructuredView structuredView, SVNodesDragDropEventArgs e);
	}

	public class SVNodesDragDropEventArgs : EventArgs
	{
		public SVNodesDragDropEventArgs(int projectHandle, Guid objectGuid, IDataObject data, DragDropEffects effects)
		{
			ProjectHandle = projectHandle;
			ObjectGuid = objectGuid;
			Data = data;
			Effects = effects;
		}

		public int ProjectHandle { get; }

		public Guid ObjectGuid { get; }

		public IDataObject Data { get; }

		public DragDropEffects Effects { get; set; }
	}

	public class SVNodesDragOverEventArgs : SVNodesDragDropEventArgs
	{
		public SVNodesDragOverEventArgs(int projectHandle, Guid objectGuid, IDataObject data, DragDropEffects effects, int keyState, bool allowMove)
			: base(projectHandle, objectGuid, data, effects)
		{
			KeyState = keyState;
			AllowMove = allowMove;
		}

		public int KeyState { get; }

		public bool AllowMove { get; }

		public bool Handled { get; set; }
	}
}

namespace _3S.ElreVia.Core.LanguageModel
{
	public interface ILanguageModelSnippetProvider
	{
		string GetDeclarationSnippet();
	}
}

namespace _3S.ElreVia.VarDeclObject
{
	public interface IVarDeclObject : Core.Objects.IObject, Core.LanguageModel.ILanguageModelSnippetProvider
	{
	}
}

namespace _3S.ElreVia.DeviceObject
{
	public interface ILogicalDevice
	{
		IList MappedDevices { get; }

		bool IsPhysical { get; }
	}

	public interface IMappedDevice
	{
		bool IsMapped { get; }

		string MappedDevice { get; }
	}

	public interface IIoProvider2
	{
		bool Disabled { get; }
	}
}

namespace _3S.ElreVia.Core.Views
{
	public partial interface IEditorView
	{
		void GetSelection(out long position, out int length);

		void Select(long position, int length);
	}

	public interface IOccasionalView
	{
		bool IsVisible { get; }
	}
}

namespace _3S.ElreVia.PropertyView
{
	public interface IPropertyView
	{
	}
}
