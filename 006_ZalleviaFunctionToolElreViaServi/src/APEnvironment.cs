/*
 * Gives the rest of the service static access to host services. A private bag class receives them
 * by dependency injection, and a Lazy wrapper builds that bag, and so runs the injection, only on
 * first use of an accessor that reads it; Lazy's default mode lets just one thread create it.
 * Property accessors return a provider's Value, while the Create methods call the provider's
 * Create on every call. Engine and Frame do not come from the bag: Engine must be assigned inside
 * the assembly before Engine or CommandManager is read, and Frame is read from ElreVia.Singleton.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DataSourcesObject;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceScan;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.ObjectCommands;
using _3S.ElreVia.PackageManagement;
using _3S.ElreVia.ProjectArchive;
using IDataSourceController = _3S.ElreVia.DataSourcesObject.IDataSourceController;

// ReSharper disable once CheckNamespace
namespace Zallevia.FunctionTool.ElreViaService
{
    // Environment class for access on AP.
    public static class APEnvironment
    {
        /// <summary>
        /// Deferred so injection happens on first use rather than at type initialization; if the
        /// bag constructor throws, Lazy caches the exception and every later accessor that reads
        /// the bag rethrows it.
        /// </summary>
        private static readonly Lazy<DependencyBag> _dependencyBag = new Lazy<DependencyBag>(() => new DependencyBag());

        /// <summary>
        /// The private setters are filled by the injection call rather than by code in this class,
        /// so the analyzer would otherwise report them as never used.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
        private class DependencyBag : IDependencyInjectable
        {
            /// <summary>
            /// Injection runs inside the constructor, so the bag is already populated when Lazy
            /// hands it out; optional entries may still be null, which the OrNull accessors allow
            /// for.
            /// </summary>
            public DependencyBag()
            {
                ComponentModel.Singleton.InjectDependencies(this, GetType());
            }

            public void InjectionComplete()
            {
            }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IObjectManager19> ObjectMgrProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IOnlineManager3> OnlineMgrProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IOptionStorage> OptionStorageProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IMessageStorage3> MessageStorageProvider { get; private set; }

            /// <summary>
            /// Picks one implementation by the identifier in the attribute rather than whichever
            /// single instance is registered; the binary reader, the binary writer and the managed
            /// library manager are chosen the same way.
            /// </summary>
            [InjectSpecificInstance("{0062bbb3-1cc2-4e64-b515-cab76c9f7ebb}")]
            public ISingleInstanceProvider<IArchiveReader> XmlArchiveReaderProvider { get; private set; }

            /// <summary>
            /// Optional: may be left null when no implementation is present, which is why
            /// DataSourceControllerOrNull uses the null-conditional operator.
            /// </summary>
            [InjectSingleInstance(Shared = true, Optional = true)]
            public ISharedSingleInstanceProvider<IDataSourceController> DataSourceControllerProvider { get; private set; }

            [InjectSingleInstance(Shared = true, Optional = true)]
            public ISharedSingleInstanceProvider<IDeviceController> DeviceControllerProvider { get; private set; }

            /// <summary>
            /// Injected directly as a proxy rather than through a provider; FrameForm reads the
            /// form from it on each access.
            /// </summary>
            [InjectFrameForm]
            public IWinFormWrapperProxy FrameFormProxy { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<ILanguageModelManager17> LanguageModelMgrProvider { get; private set; }

            [InjectSingleInstance(Shared = true, Optional = true)]
            public ISharedSingleInstanceProvider<ICodeIndicatorService> CodeIndicatorServiceProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IDeviceManager> DeviceMgrProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IDeviceRepository> DeviceRepositoryProvider { get; private set; }

            [InjectSpecificInstance("{fc219efa-ad09-425e-9f61-dd7d291245d0}")]
            public ISingleInstanceProvider<IArchiveReader> BinaryArchiveReaderProvider { get; private set; }

            [InjectSpecificInstance("{09f6e846-4a4c-42b7-a18a-fc6b591081d8}")]
            public ISingleInstanceProvider<IArchiveWriter> BinaryArchiveWriterProvider { get; private set; }

            [InjectMultipleInstances(Optional = true, Shared = true)]
            public ISharedMultipleInstancesProvider<IObjectNameConflictChecker> ObjectNameConflictCheckersProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IMessageServiceWithKeys> MessageServiceProvider { get; private set; }

            [InjectMultipleInstances(Optional = true)]
            public IMultipleInstancesProvider<IDeviceScannerFactory> DeviceScannerFactoriesProvider { get; private set; }

            /// <summary>
            /// The active profile itself rather than a provider; ProfileName reads from it.
            /// </summary>
            [InjectActiveProfile]
            public IProfileInformation ProfileInformation { get; private set; }

            [InjectSpecificInstance("{2846ad45-4ab1-4511-8fb7-fa0376c588d6}", Shared = true)]
            public ISharedSingleInstanceProvider<IManagedLibraryManager> ManagedLibraryMgrProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<ILibraryLoader8> LibraryLoaderProvider { get; private set; }

            [InjectSingleInstance(Shared = true)]
            public ISharedSingleInstanceProvider<IPackageEngine> PackageEngineProvider { get; private set; }

            [InjectMultipleInstances(Optional = true)]
            public IMultipleInstancesProvider<IProjectArchiveCategory> ProjectArchiveCategoriesProvider { get; private set; }

            [InjectMultipleInstances(Shared = true, Optional = true)]
            public ISharedMultipleInstancesProvider<IOEMCustomizationProvider> OemCustomizationProvidersProvider { get; private set; }

            [InjectSingleInstance]
            public ISingleInstanceProvider<INativeXmlExportService2> NativeXmlExportServiceProvider { get; private set; }

            [InjectSingleInstance]
            public ISingleInstanceProvider<INativeXmlImportService2> NativeXmlImportServiceProvider { get; private set; }

            [InjectMultipleInstances(Optional = true)]
            public IMultipleInstancesProvider<IDeviceDescriptionConverterFactory> DeviceDescriptionConverterFactoriesProvider { get; private set; }
        }

        /// <summary>
        /// Each accessor below goes through _dependencyBag.Value on every call, so whichever of
        /// them runs first triggers the injection.
        /// </summary>
        public static IObjectManager19 ObjectMgr => _dependencyBag.Value.ObjectMgrProvider.Value;

        /// <summary>
        /// Not injected; it stays null until code in this assembly assigns it, and reading
        /// CommandManager before then throws NullReferenceException.
        /// </summary>
        public static IEngine5 Engine { get; internal set; }

        /// <summary>
        /// The cast throws InvalidCastException if the engine's command manager does not implement
        /// ICommandManager12.
        /// </summary>
        public static ICommandManager12 CommandManager => (ICommandManager12)Engine.CommandManager;

        public static Frame Frame => ElreVia.Singleton.Frame;

        public static IOnlineManager3 OnlineMgr => _dependencyBag.Value.OnlineMgrProvider.Value;

        public static IOptionStorage OptionStorage => _dependencyBag.Value.OptionStorageProvider.Value;

        public static IMessageStorage3 MessageStorage => _dependencyBag.Value.MessageStorageProvider.Value;

        /// <summary>
        /// Calls Create on each use instead of reading a cached Value; the binary reader and writer
        /// and the native XML services follow the same rule.
        /// </summary>
        public static IArchiveReader CreateXmlArchiveReader() => _dependencyBag.Value.XmlArchiveReaderProvider.Create();

        /// <summary>
        /// Yields null both when the optional provider was not injected and when its Value is null.
        /// </summary>
        public static IDataSourceController DataSourceControllerOrNull => _dependencyBag.Value.DataSourceControllerProvider?.Value;

        public static IDeviceController DeviceControllerOrNull => _dependencyBag.Value.DeviceControllerProvider?.Value;

        public static IWinFormWrapper FrameForm => _dependencyBag.Value.FrameFormProxy.FrameForm;

        public static ILanguageModelManager17 LanguageModelMgr => _dependencyBag.Value.LanguageModelMgrProvider.Value;

        public static ICodeIndicatorService CodeIndicatorServiceOrNull => _dependencyBag.Value.CodeIndicatorServiceProvider?.Value;

        public static IDeviceManager DeviceManager => _dependencyBag.Value.DeviceMgrProvider.Value;

        public static IDeviceRepository DeviceRepository => _dependencyBag.Value.DeviceRepositoryProvider.Value;

        public static IMessageServiceWithKeys MessageServiceWithKeys => _dependencyBag.Value.MessageServiceProvider.Value;

        /// <summary>
        /// Returns whatever collection the multiple-instances provider creates on this call.
        /// </summary>
        public static IEnumerable<IDeviceScannerFactory> CreateDeviceScannerFactories() => _dependencyBag.Value.DeviceScannerFactoriesProvider.Create();

        /// <summary>
        /// Read from the profile captured when the bag was built.
        /// </summary>
        public static string ProfileName => _dependencyBag.Value.ProfileInformation.ProfileName;

        public static IManagedLibraryManager ManagedLibraryMgr => _dependencyBag.Value.ManagedLibraryMgrProvider.Value;

        public static ILibraryLoader8 LibraryLoader => _dependencyBag.Value.LibraryLoaderProvider.Value;

        public static IPackageEngine PackageEngine => _dependencyBag.Value.PackageEngineProvider.Value;

        public static IEnumerable<IProjectArchiveCategory> CreateProjectArchiveCategories() => _dependencyBag.Value.ProjectArchiveCategoriesProvider.Create();

        /// <summary>
        /// Although written as a method, this returns the shared provider's Value rather than
        /// calling Create like its neighbours.
        /// </summary>
        public static IEnumerable<IOEMCustomizationProvider> OemCustomizationProviders() => _dependencyBag.Value.OemCustomizationProvidersProvider.Value;

        public static IEnumerable<IDeviceDescriptionConverterFactory> CreateDeviceDescriptionConverterFactories() => _dependencyBag.Value.DeviceDescriptionConverterFactoriesProvider.Create();

        public static IArchiveReader CreateBinaryArchiveReader() => _dependencyBag.Value.BinaryArchiveReaderProvider.Create();

        public static IArchiveWriter CreateBinaryArchiveWriter() => _dependencyBag.Value.BinaryArchiveWriterProvider.Create();

        public static INativeXmlExportService2 CreateNativeXmlExportService() => _dependencyBag.Value.NativeXmlExportServiceProvider.Create();

        public static INativeXmlImportService2 CreateNativeXmlImportService() => _dependencyBag.Value.NativeXmlImportServiceProvider.Create();

        /// <summary>
        /// Value of a shared, optional multiple-instances provider; callers enumerate whichever
        /// checkers were injected.
        /// </summary>
        public static IEnumerable<IObjectNameConflictChecker> ObjectNameConflictCheckers => _dependencyBag.Value.ObjectNameConflictCheckersProvider.Value;
    }
}
