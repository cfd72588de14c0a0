/*
 * Describes the WinPLC tool to the host. The constructor sets id, assembly version and tool Guid,
 * parses an embedded catalog JSON, and adds metadata: an embedded-tool flag, compatibility major
 * "2", the base64 image as both image and icon, and release notes. The raw catalog text is kept so
 * `OnElreviaInitialized` can re-parse it once the backend is up, drop items whose device the
 * backend repository lacks, and publish the rest under `CatalogV2Key` through `Metadata` and the
 * callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Zallevia.ElreVia.Contract;
using Zallevia.ComponentData.Contract;
using Zallevia.ComponentData.Json;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.Tool.Contract;
using Zallevia.Tool.ToolToToolContractAgreements;
using Newtonsoft.Json;
using System.Text;

namespace Zallevia.DeviceTool.ElreVia.WinPlc
{
    public class WinPlcManifest : ToolManifest
    {
        public static readonly Guid WinPlcToolGuid = new Guid("{67DAB903-39FE-4687-B3DD-3B6C445B6E92}");

        private const string CatalogV2Key = "CatalogV2.0";
        private const string EmbeddedDeviceToolKey = "EmbeddedDeviceTool";
        private const string MajorCompatibilityV2Key = "MajorCompatibility_V2";
        private const string ToolImageV01Key = "ToolImage_V0.1";
        private const string ToolIconV01Key = "ToolIcon_V0.1";

        private const string WinPlcImageName = "WinPlc.png";
        private const string WinPlcCatalogName = "WinPlcCatalog.json";

        /// <summary>
        /// Told the key and new JSON when the catalog entry changes after construction; may be
        /// null.
        /// </summary>
        private readonly Action<(string name, string value)> _metadataUpdated;
        /// <summary>
        /// Kept so every `OnElreviaInitialized` call filters the full, unfiltered list again.
        /// </summary>
        private readonly string _catalogJson;
        private CatalogData _catalogData;

        public WinPlcManifest(Action<(string name, string value)> metadataUpdated)
        {
            _metadataUpdated = metadataUpdated;
            var assembly = typeof(WinPlcManifest).GetTypeInfo().Assembly;
            Id = "WinPLC";
            Version = assembly.GetName().Version.ToString();
            BusinessLogicAssemblyPath = string.Empty;

            ToolGuid = WinPlcToolGuid;
            _catalogJson = GetAssemblyEmbeddedResourceFile(assembly, WinPlcCatalogName);
            // Until `OnElreviaInitialized` runs, `CatalogData` exposes every catalog item, and
            // this constructor adds no `CatalogV2Key` entry.
            _catalogData = JsonConvert.DeserializeObject<CatalogData>(_catalogJson, ComponentDataJsonSettings.Default);

            // Benutzer von FluidDraw sollen kein ComponentGraph Update starten
            Metadata.Add(EmbeddedDeviceToolKey, "true");

            // Kompatibilitäts-Major-Version (für ProductCatalog Update)
            Metadata.Add(MajorCompatibilityV2Key, "2");

            // Bild (für ProductCatalog)
            Metadata.Add(ToolImageV01Key, GetAssemblyEmbeddedResourceFile(assembly, WinPlcImageName, true));

            // Icon (für Overview)
            Metadata.Add(ToolIconV01Key, GetAssemblyEmbeddedResourceFile(assembly, WinPlcImageName, true));

            ApplyReleaseNotes(assembly);
        }

        public CatalogData CatalogData => _catalogData;

        public const string ReleaseNotesName = "ReleaseNotes";

        /// <summary>
        /// Each language first reads a UTF-8 file beside the assembly. Any exception falls back to
        /// a fixed embedded resource name, and a missing resource falls back to a warning text. The
        /// result is one JSON object whose array en holds the English text with an empty o and the
        /// German text with o set to DE.
        /// </summary>
        private void ApplyReleaseNotes(Assembly assembly)
        {
            string releaseNotesDe, releaseNotesEn;

            string assemblyPath = Path.GetDirectoryName(assembly.Location);
            // With no directory for the assembly location, no release-notes entry is added at all.
            if (assemblyPath == null)
                return;

            try
            {
                using (var sr = new StreamReader(File.OpenRead(Path.Combine(assemblyPath, "releasenotes_de.txt")),
                    Encoding.UTF8))
                {
                    releaseNotesDe = sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
                var resourceStream =
                    assembly.GetManifestResourceStream(
                        "Zallevia.DeviceTool.ElreVia.WinPlc.Properties.releasenotes_de.txt");
                if (resourceStream == null)
                    releaseNotesDe = "ACHTUNG: Keine aktuellen Release Notes gefunden!";
                else
                {
                    using (var sr = new StreamReader(resourceStream, Encoding.UTF8))
                    {
                        releaseNotesDe = sr.ReadToEnd();
                    }
                }
            }

            try
            {
                using (var sr = new StreamReader(File.OpenRead(Path.Combine(assemblyPath, "releasenotes_en.txt")),
                    Encoding.UTF8))
                {
                    releaseNotesEn = sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
                var resourceStream =
                    assembly.GetManifestResourceStream(
                        "Zallevia.DeviceTool.ElreVia.WinPlc.Properties.releasenotes_en.txt");
                if (resourceStream == null)
                    releaseNotesEn = "WARNING: latest release notes not found!";
                else
                {
                    using (var sr = new StreamReader(resourceStream, Encoding.UTF8))
                    {
                        releaseNotesEn = sr.ReadToEnd();
                    }
                }
            }

            Metadata.Add(ReleaseNotesName, JsonConvert.SerializeObject(
                new
                {
                    en = new []
                    {
                        new
                        {
                            o = "",
                            r = releaseNotesEn
                        },
                        new
                        {
                            o = "DE",
                            r = releaseNotesDe
                        }
                    }
                }));
        }

        /// <summary>
        /// The resource name is the assembly name plus ".Resources." plus `fileName`: an assembly
        /// named `X` with `WinPlc.png` gives `X.Resources.WinPlc.png`. A missing resource throws
        /// `FileNotFoundException`, which fails the constructor. In base64 mode the stream is
        /// copied into an array sized by its `Length` and encoded; otherwise it is read as UTF-8
        /// text.
        /// </summary>
        private static string GetAssemblyEmbeddedResourceFile(Assembly assembly, string fileName, bool base64 = false)
        {
            var assemblyName = assembly.GetName().Name;
            using (var resourceStream = assembly.GetManifestResourceStream(assemblyName + ".Resources." + fileName))
            {
                if (resourceStream == null)
                    throw new FileNotFoundException("The embedded resource file " + fileName + " could not be found.");

                if (base64)
                {
                    var bytes = new byte[resourceStream.Length];
                    using (var ms = new MemoryStream(bytes))
                        resourceStream.CopyTo(ms);
                    return Convert.ToBase64String(bytes);
                }
                
                using (var sr = new StreamReader(resourceStream, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// `i` advances only for kept items because `RemoveAt` shifts later ones down. With A, B, C
        /// and B not installed: keep A (`i`=1), remove B, so C moves to 1, keep C (`i`=2), stop. A
        /// blank version is passed as null, and `First` throws if an item lacks the identification
        /// parameter.
        /// </summary>
        public void OnElreviaInitialized()
        {
            var deviceRepository = Zallevia.FunctionTool.ElreViaService.ElreVia.Singleton.GetInstance<ICdsDeviceRepository>();
            _catalogData = JsonConvert.DeserializeObject<CatalogData>(_catalogJson, ComponentDataJsonSettings.Default);
            for (int i = 0; i < _catalogData.CatalogItems.Count;)
            {
                var identification = DeviceIdentificationFactory.Parse(
                    _catalogData.CatalogItems[i].MainEngineeringComponent.Product.ParameterSet.First(p => p.Name == ParameterName.ElreviaDeviceIdentification).GetValue<string>());
                if (!deviceRepository.GetAllDevices(false, identification.Type, identification.Id, string.IsNullOrWhiteSpace(identification.Version) ? null : identification.Version).Any())
                    _catalogData.CatalogItems.RemoveAt(i);
                else
                    i++;
            }

            // With nothing left, `Metadata` and the callback are untouched, though `CatalogData`
            // already holds the empty list.
            if (_catalogData.CatalogItems.Count <= 0)
                return;

            string json = JsonConvert.SerializeObject(_catalogData, ComponentDataJsonSettings.Default);
            // Assigned through the indexer rather than `Add`, as this method may run more than
            // once.
            Metadata[CatalogV2Key] = json;
            _metadataUpdated?.Invoke((CatalogV2Key, json));
        }
    }
}
