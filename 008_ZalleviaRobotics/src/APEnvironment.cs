/*
 * Gives the rest of the add-on one static place to reach the host's services. Every property reads
 * from a DependencyBag that the Lazy creates on first access, which is when the host's dependency
 * injection runs; later accesses reuse the same bag. All lookups are null-conditional, so when
 * injection did not happen or a provider was not supplied, callers receive null instead of an
 * exception and must check for it.
 */
using System;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.ObjectManagerUtilities;
using _3S.ElreVia.OnlineUI;
using _3S.ElreVia.TabularDeclarationEditor;
using _3S.ElreVia.VarDeclObject;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualStyles;
using Zallevia.Robotics.FTLSync.Interface;

namespace Zallevia.Robotics
{
    /// <summary>
    /// Singleton that provides access to different APEnvironments.
    /// </summary>
    internal static class APEnvironment
    {
        /// <summary>
        /// The Engine object, from which all instances can be accessed.
        /// </summary> 
        public static IEngine Engine => BAG.Value?.EngineProvider?.Value;

        /// <summary>
        /// The ObjectMgr provides methods for adding, accessing, modifying and removing
        /// objects in the project tree structure. Every application project object maintains
        /// these objects in a tree structure (internally called ObjectType CPTGroup). 
        /// </summary>
        public static IObjectManager18 ObjectMgr => BAG.Value?.ObjectMgrProvider?.Value;

        /// <summary>
        /// The LanguageModelMgr aids by enabling/disabling language extensions,
        /// get the overall validation compilation order, get the validation queue etc..
        /// </summary>
        public static ILanguageModelManager22 LanguageModelMgr => BAG.Value?.LanguageModelMgrProvider?.Value;

        /// <summary>
        /// Contains helper functions for copy/paste and various functions / editors etc.
        /// </summary>
        public static IObjectManagerUtilities3 ObjectMgrUtilities
            => BAG.Value?.ObjectManagerUtilitiesProvider?.Value;

        /// <summary>
        /// The OnlineManager contains methods, that allow access to a device
        /// represented by an instance of IPLCDevice in the object tree
        /// structure (i.e. the IDeviceObject).
        /// However it also useful for other ressources.
        /// </summary>
        public static IOnlineManager12 OnlineManager => BAG.Value?.OnlineManagerProvider?.Value;
        
        /// <summary>
        /// Interface to observe and manipulate the declaration text of supported editors.
        /// </summary>
        public static ISwitchableDeclarationEditor CreateSwitchableDeclarationEditor 
            => BAG.Value?.SwitchableDeclarationEditorProvider?.Create();
        
        /// <summary>
        /// Like the other Create members, this calls the provider's Create on every access instead
        /// of reading a Value.
        /// </summary>
        public static ITextVarDeclObject CreateVarDeclObject 
            => BAG.Value?.VarDeclObjectProvider?.Create();
        
        /// <summary>
        /// Returns null when the axis group provider was not injected, so callers must check the
        /// result before use.
        /// </summary>
        public static IAxisGroupHelper CreateAxisGroupHelper
            => BAG.Value?.AxisGroupHelperProvider?.Create();
        
        /// <summary>
        /// The only accessor written as a method; it also returns null when its provider is
        /// missing.
        /// </summary>
        public static IVisualElemCreatorFactory CreateVisualElemFactory() 
            => BAG.Value?.VisualElemCreatorFactoryProvider?.Create();
        
        /// <summary>
        /// Reads the shared provider's Value, like the manager properties above.
        /// </summary>
        public static IStyleListHelper3 StyleListHelper
            => BAG.Value?.StyleListHelperProvider?.Value;

        /// <summary>
        /// The synchronization services are declared in the add-on's own namespace but are resolved
        /// through the same bag as the host services.
        /// </summary>
        public static IFTLSyncViewService SyncViewService
            => BAG.Value?.FTLSyncViewServiceProvider?.Value;

        /// <summary>
        /// The local and remote file repositories are separate providers, each injected under its
        /// own identifier in DependencyBag.
        /// </summary>
        public static IFTLSyncFileRepository FTLSyncFileRepository
            => BAG.Value?.FTLSyncFileRepositoryProvider?.Value;

        public static IFTLRemoteSyncFileRepository FTLRemoteSyncFileRepository
            => BAG.Value?.FTLRemoteSyncFileRepositoryProvider?.Value;
        
        /// <summary>
        /// The local and remote sync services are also kept apart; either one can be null on its
        /// own.
        /// </summary>
        public static IFTLSyncService FTLSyncService
            => BAG.Value?.FTLSyncServiceProvider?.Value;

        public static IFTLRemoteSyncService FTLRemoteSyncService
            => BAG.Value?.FTLRemoteSyncServiceProvider?.Value;
        
        /// <summary>
        /// Reads Value from a shared provider, so repeated calls reach whatever instance that
        /// provider holds.
        /// </summary>
        public static IOnlineUIServices5 OnlineUIMgr
            => BAG.Value?.OnlineUIMgrProvider?.Value;

        /// <summary>
        /// Reached through a proxy object rather than a provider, so a missing proxy also yields
        /// null.
        /// </summary>
        public static IWinFormWrapper FrameForm
            => BAG.Value?.FrameFormProxy?.FrameForm;
        
        /// <summary>
        /// A lazy-instantiated variable responsible for singleton/lazy-load-behavior.
        /// </summary>
        private static readonly Lazy<DependencyBag> BAG = new Lazy<DependencyBag>(() => new DependencyBag());
    }
}
