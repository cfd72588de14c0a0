using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Threading;
using Microsoft.Win32;
using Zallevia.Common.Contract.Log;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.View;
using Zallevia.FunctionTool.ElreVia.Data;
using Zallevia.FunctionTool.ElreVia.Manifest;
using Zallevia.FunctionTool.ElreVia.Pchecker;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaWPF;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.Tool.Contract;
using Zallevia.ToolSuite.SDK.ElreVia;
using Zallevia.ToolSuite.SDK.Threading;
using static Zallevia.FunctionTool.ElreVia.Properties.Resources;

namespace Zallevia.FunctionTool.ElreVia
{
    /// <summary>
    ///   Runs the ELREVIA engine inside the suite: picks the ELREVIA installation, creates the engine on the
    ///   dispatcher, initializes it, attaches the project data service and creates the views.
    /// </summary>
    internal class ElreViaControl
    {
        private static readonly ILogAdapter Logger = LogInstances.Manager.GetLogger(nameof(ElreViaControl));
        private const string UninstallRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string InstallShieldPrefix = "InstallShield_";

        private readonly object _syncRoot = new object();
        private readonly Dispatcher _dispatcher;
        private readonly DataServiceProxy _dataService;
        private readonly IHostServiceProvider _hostServiceProvider;
        private readonly IHostDialogService2 _dialogService;
        private readonly ElreviaInstallInfo _installInfo;
        private readonly string _installLocation;
        private readonly string _profileName;
        private ICdsWinFormWrapper _winFormWrapper;
        private EventHandler _elreviaCreated;

        public ElreViaControl(Dispatcher dispatcher, DataServiceProxy dataService, object[] services, IHostServiceProvider hostServiceProvider)
        {
            _dispatcher = dispatcher;
            _dataService = dataService;
            _hostServiceProvider = hostServiceProvider;
            _dialogService = services.OfType<IHostDialogService2>().FirstOrDefault();

            var options = _hostServiceProvider.GetServicesAsync<IToolOptionsService>().Result.FirstOrDefault();
            var selectedProductCode = options?.GetOptionValueAsync("selectedProductCode").Result;
            var productCodes = options?.GetOptionValueAsync("productCodes").Result;

            foreach (var productCode in GetProductCodes(selectedProductCode, productCodes))
            {
                if (!Version.TryParse(GetUninstallValue(productCode, "DisplayVersion"), out var version) ||
                    version < Version.Parse(ElreViaManifest.ElreviaMinVersion))
                {
                    continue;
                }

                _installLocation = GetUninstallValue(productCode, "InstallLocation");
                if (_installLocation == null)
                {
                    continue;
                }

                _installInfo = new ElreviaInstallInfo { ProductCode = productCode, DisplayVersion = version };
                _profileName = GetProfileName(productCode, version);
                break;
            }

            if (_installInfo == null)
            {
                Logger.Error("No ELREVIA installation found");
                return;
            }

            Logger.Info(() => $"ELREVIA {_installInfo.DisplayVersion} ({_installInfo.ProductCode}) in '{_installLocation}', profile '{_profileName}'");
            Start(services.Concat(new object[] { _installInfo }).ToArray());
        }

        /// <summary>
        ///   Raised once the engine exists; a handler added later is called at once.
        /// </summary>
        public event EventHandler ElreviaCreated
        {
            add
            {
                bool created;
                lock (_syncRoot)
                {
                    _elreviaCreated += value;
                    created = Elrevia != null;
                }

                if (created)
                {
                    value?.Invoke(this, EventArgs.Empty);
                }
            }
            remove
            {
                lock (_syncRoot)
                {
                    _elreviaCreated -= value;
                }
            }
        }

        public ElreViaService.ElreVia Elrevia { get; private set; }

        public ViewProviderService ViewProviderService { get; private set; }

        public ViewActivationService ViewActivationService { get; private set; }

        public Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (_installLocation == null)
            {
                return null;
            }

            var name = new AssemblyName(args.Name).Name;
            return new[] { ".dll", ".exe" }
                .Select(extension => Path.Combine(_installLocation, "ELREVIA", "Common", name + extension))
                .Where(File.Exists)
                .Select(Assembly.LoadFrom)
                .FirstOrDefault();
        }

        public ControlResult ShutdownEngine()
        {
            var elrevia = Elrevia;
            if (elrevia == null)
            {
                return ControlResult.Success;
            }

            if (elrevia.State == ElreViaState.Running)
            {
                elrevia.State = ElreViaState.ShuttingDown;
            }

            var result = elrevia.ShutdownEngine();
            if (elrevia.State == ElreViaState.EngineDisposed)
            {
                elrevia.State = ElreViaState.Released;
            }

            return result;
        }

        public void ForceEngineShutdown()
        {
            var elrevia = Elrevia;
            if (elrevia == null)
            {
                return;
            }

            if (elrevia.State == ElreViaState.Running)
            {
                elrevia.State = ElreViaState.ShuttingDown;
            }

            elrevia.ForceEngineShutdown();
            if (elrevia.State == ElreViaState.EngineDisposed)
            {
                elrevia.State = ElreViaState.Released;
            }
        }

        /// <summary>
        ///   The product codes to look for, in this order: the one selected in the suite's options, then the option's
        ///   list, else the codes the tool's manifest names.
        /// </summary>
        private static IEnumerable<string> GetProductCodes(string selectedProductCode, string productCodes)
        {
            var codes = (productCodes ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (codes.Length == 0)
            {
                codes = ElreViaManifest.ElreviaProductCodes.Concat(ElreViaManifest.ElreviaAltProductCodes).ToArray();
            }

            return new[] { selectedProductCode }.Concat(codes)
                .Where(code => !string.IsNullOrWhiteSpace(code))
                .Distinct(StringComparer.InvariantCultureIgnoreCase);
        }

        private static string GetUninstallValue(string productCode, string valueName)
        {
            using (var uninstallKey = Registry.LocalMachine.OpenSubKey(UninstallRegKey + InstallShieldPrefix + productCode)
                                      ?? Registry.LocalMachine.OpenSubKey(UninstallRegKey + productCode))
            {
                return uninstallKey?.GetValue(valueName) as string;
            }
        }

        /// <summary>
        ///   The profile that belongs to the product code; for the other ELREVIA installations the profile of its
        ///   version and service pack. Null lets the engine ask for it.
        /// </summary>
        private static string GetProfileName(string productCode, Version version)
        {
            var index = Array.FindIndex(ElreViaManifest.ElreviaProductCodes,
                code => code.Equals(productCode, StringComparison.InvariantCultureIgnoreCase));
            if (index >= 0 && index < ElreViaManifest.ElreviaProfiles.Length)
            {
                return ElreViaManifest.ElreviaProfiles[index];
            }

            return ElreViaManifest.ElreviaAltProfiles.FirstOrDefault(profile =>
                profile.Contains($"V{version.Major}.{version.Minor} SP{version.Build} "));
        }

        private void CheckPackages()
        {
            using (var checker = PackageCheckerFactory.CreateInstance(_installInfo.DisplayVersion, _installLocation))
            {
                if (!checker.Check(out var missingPackages))
                {
                    ShowMissingPackages(ElreVia_MissingSystemPackagesText, missingPackages);
                }
            }

            using (var checker = PackageCheckerFactory.CreateInstance(_installInfo.DisplayVersion, _installLocation, "plug-ins"))
            {
                if (!checker.Check(out var missingPackages))
                {
                    ShowMissingPackages(ElreVia_MissingPlugInPackagesText, missingPackages);
                }
            }
        }

        private void ShowMissingPackages(string text, List<string> missingPackages)
        {
            var message = string.Format(text, string.Join("\n", missingPackages));
            Logger.Warn(message);
            _dialogService?.ShowMessageDialogAsync(message, "ELREVIA", DialogIcon.Warning);
        }

        /// <summary>
        ///   Checks the packages in the background, creates the engine on the dispatcher and queues its initialization.
        /// </summary>
        private void Start(object[] services)
        {
            _winFormWrapper = new RemoteWinFormWrapper(_hostServiceProvider.GetServicesAsync<ICdsWinFormWrapper>().Result.FirstOrDefault());
            Task.Run(CheckPackages).ApplyExceptionHandler(ex => Logger.Error(() => "Package check failed", ex));

            _dispatcher.Invoke(() => CreateEngine(services));
            _dispatcher.InvokeAsync(InitEngine);
        }

        private void CreateEngine(object[] services)
        {
            try
            {
                var elrevia = new ElreViaService.ElreVia(_dispatcher, _profileName, _installInfo.DisplayVersion, false,
                    services, false, _hostServiceProvider, false, null);

                ViewActivationService = new ViewActivationService();
                ViewProviderService = new ViewProviderService(ViewActivationService, _dialogService);

                EventHandler created;
                lock (_syncRoot)
                {
                    Elrevia = elrevia;
                    created = _elreviaCreated;
                }

                created?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error(() => $"Creating ELREVIA failed: {ex.Message}", ex);
            }
        }

        private void InitEngine()
        {
            var elrevia = Elrevia;
            if (elrevia == null)
            {
                return;
            }

            try
            {
                var result = elrevia.InitComponentManager(_winFormWrapper);
                if (result == ControlResult.DevSupInitNotOnlineServerInitReq)
                {
                    Logger.Warn("The component manager asks for a server initialization, initializing it again");
                    result = elrevia.InitComponentManager(_winFormWrapper);
                }

                if (result != ControlResult.Success || elrevia.InitEngine() != ControlResult.Success)
                {
                    Logger.Error(() => $"ELREVIA initialization failed in state '{elrevia.State}': {elrevia.LastError}");
                    elrevia.State = ElreViaState.Exception;
                    return;
                }

                elrevia.State = ElreViaState.DVPInterfaceInitialized;
                _dataService.AttachAsync(elrevia.DataService)
                    .ApplyExceptionHandler(ex => Logger.Error(() => "Replaying the offline data service calls failed", ex));
                elrevia.State = ElreViaState.Initialized;
                elrevia.State = ElreViaState.InitCompleted;
                elrevia.State = ElreViaState.Started;
                elrevia.State = ElreViaState.Running;
            }
            catch (Exception ex)
            {
                Logger.Error(() => $"ELREVIA initialization failed: {ex.Message}", ex);
                elrevia.State = ElreViaState.Exception;
            }
        }
    }
}
