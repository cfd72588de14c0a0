/*
 * Holds the providers that the host's component model injects into the add-on; APEnvironment
 * creates this object lazily and reads from it. The constructor asks the component model to fill
 * this instance's attributed properties. Shared single-instance providers are requested by type,
 * while the specific-instance providers carry a fixed identifier string. All setters are private,
 * so after construction only injection sets them, and any provider that was not injected stays
 * null.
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
    /// APEnvironment creates this object once, through its Lazy field, and all of its accessors
    /// read from that instance.
    /// </summary>
    internal class DependencyBag : IDependencyInjectable
    {
    /// <summary>
    /// Initializes a new instance of the DependencyBag class.
    /// </summary>
    public DependencyBag()
    {
        try
        {
            // The null-conditional skips injection when no component model singleton exists. A
            // NullReferenceException thrown from inside the call is caught below and leaves every
            // provider null, which APEnvironment then passes on as null services.
            ComponentModel.Singleton?.InjectDependencies(this, GetType());
        }
        catch (NullReferenceException)
        {
            /**
             * Since the previous call is the only way to inject a singleton into a class
             * and only logs a debug message we Assume that ap doesn't implement this feature.
             *
             * Therefore we'll ignore the exception since our plugin just won't support
             * autonomous behaviour.
             */
        }
    }

    #region implementation of IDependencyInjectable

    /// <summary>
    /// Required by the interface. Nothing has to be finished after injection, so the body is empty.
    /// </summary>
    public void InjectionComplete()
        {
            
        }

        #region Singletons

        /// <summary>
        /// Provides the IEngine singleton
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine> EngineProvider { get; private set; } = null;

        /// <summary>
        /// Provides the IObjectManager18 singleton
        /// (makes actions concerning the object tree structure convenient)
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager18> ObjectMgrProvider { get; private set; }

        /// <summary>
        /// Provides the ILanguageModelManager22 singleton, which deals with currently loaded languages (storage,
        /// content, extensions...)
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager22> LanguageModelMgrProvider
        {
            // Like every provider here, the setter is private so only injection fills it, and code
            // that reads it must allow for null.
            get; private set;
        }

        /// <summary>
        /// Provides the IObjectManagerUtilities3 offers a wide spectrum of services
        /// for interaction with the object tree structure (i.e. this API).
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManagerUtilities3> ObjectManagerUtilitiesProvider {
            // Every property marked Shared = true is typed ISharedSingleInstanceProvider, and
            // APEnvironment reads its Value.
            get; private set;
        }

        /// <summary>
        /// The OnlineManager contains methods, that allow access to a device
        /// represented by an instance of IPLCDevice in the object tree
        /// structure (i.e. the IDeviceObject).
        /// However it also useful for other ressources.
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOnlineManager12> OnlineManagerProvider { get; private set; }

        /// <summary>
        /// Provides IStyleListHelper3
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IStyleListHelper3> StyleListHelperProvider {
            // The style list helper is shared and requested by type only, like the managers above.
            get; private set;
        }

        /// <summary>
        /// Provides IOnlineUIServices5
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOnlineUIServices5> OnlineUIMgrProvider
        {
            // The online UI services provider follows the same shared, type-only pattern.
            get;
            private set;
        }

        #endregion

        #region SingleInstanceProviders
        
        /// <summary>
        /// The identifier string selects one particular implementation. Unlike the shared providers
        /// above, these are ISingleInstanceProvider, and APEnvironment calls Create on them instead
        /// of reading Value.
        /// </summary>
        [InjectSpecificInstance("{24cb8130-e4d8-411d-82db-acbcdd8cda8c}")]
        public ISingleInstanceProvider<ISwitchableDeclarationEditor> SwitchableDeclarationEditorProvider 
        { 
            get; 
            private set; 
        }

        /// <summary>
        /// The same specific-instance pattern applies: this provider is used through Create.
        /// </summary>
        [InjectSpecificInstance("{a9ed5b7e-75c5-4651-af16-d2c27e98cb94}")]
        public ISingleInstanceProvider<ITextVarDeclObject> VarDeclObjectProvider { get; private set; }

        /// <summary>
        /// Also specific and non-shared, so each access in APEnvironment goes through Create.
        /// </summary>
        [InjectSpecificInstance("{576D6C5A-8127-493F-A77A-96CCDA3DB64C}")]
        public ISingleInstanceProvider<IAxisGroupHelper> AxisGroupHelperProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Provides IFTLSyncViewService
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IFTLSyncViewService> FTLSyncViewServiceProvider
        {
            // This synchronization provider is requested by type only, while the repositories and
            // services below each carry an identifier as well as Shared = true.
            get; private set;
        }

        [InjectSpecificInstance("{C089B9CC-F170-4570-8EC0-F6ACF1116D4C}")]
        public ISingleInstanceProvider<IVisualElemCreatorFactory> VisualElemCreatorFactoryProvider
        {
            // Another specific-instance provider, which APEnvironment's CreateVisualElemFactory
            // method uses through Create.
            get; private set;
        }
        
        /// <summary>
        /// Provides IFTLSyncFileRepository
        /// </summary>
        [InjectSpecificInstance("{56D0F29F-B9A3-4C4D-9F8A-F12278272DD7}", Shared = true)]
        public ISharedSingleInstanceProvider<IFTLSyncFileRepository> FTLSyncFileRepositoryProvider
        {
            // Shared providers that also carry an identifier are read through Value in
            // APEnvironment, just like the type-only shared ones.
            get; private set;
        }

        /// <summary>
        /// Provides IFTLRemoteSyncFileRepository
        /// </summary>
        [InjectSpecificInstance("{0EF04C99-9FBE-4B87-BA5A-AF900CB6188E}", Shared = true)]
        public ISharedSingleInstanceProvider<IFTLRemoteSyncFileRepository> FTLRemoteSyncFileRepositoryProvider
        {
            // The remote repository is injected separately from the local one, so either can be
            // missing on its own.
            get; private set;
        }

        /// <summary>
        /// Provides IFTLSyncService
        /// </summary>
        [InjectSpecificInstance("{AACDA53E-F45C-41CC-A3B3-6C01C64D4363}", Shared = true)]
        public ISharedSingleInstanceProvider<IFTLSyncService> FTLSyncServiceProvider
        {
            // Shared and identified; APEnvironment exposes it through FTLSyncService.
            get; private set;
        }

        /// <summary>
        /// Provides IFTLRemoteSyncService
        /// </summary>
        [InjectSpecificInstance("{975DFB6C-C3A3-4FDE-8702-C6BEB4704F3A}", Shared = true)]
        public ISharedSingleInstanceProvider<IFTLRemoteSyncService> FTLRemoteSyncServiceProvider
        {
            // Shared and identified; APEnvironment exposes it through FTLRemoteSyncService.
            get; private set;
        }

        #endregion

        #region frame form proxy

        /// <summary>
        /// The frame form arrives as a proxy through its own attribute, and APEnvironment reads the
        /// proxy's FrameForm property on every access.
        /// </summary>
        [InjectFrameForm]
        public IWinFormWrapperProxy FrameFormProxy { get; private set; }
    #endregion

    #endregion
    }
}
