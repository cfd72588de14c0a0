/*
 * Builds one shared image source per status icon, each pairing an icon from Icons, converted with
 * ToImageSource, with its identifier from ElreviaAutomationIds, which is aliased as T. All
 * instances are created together in the static constructor and exposed through publicly read-only
 * static properties, so every caller gets the same object for a given icon. The icons fall into
 * module states, source control binding states and two single action icons.
 */
using Zallevia.ToolSuite.SDK.Drawing;
using T = Zallevia.FunctionTool.ElreViaService.ElreviaAutomationIds;
namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Reading any property triggers type initialization. After that the values never change,
    /// because the setters are private and only the static constructor assigns them.
    /// </summary>
    public static class ImageSources
    {
        /// <summary>
        /// Runs once per application domain, before the first member access. If any conversion or
        /// constructor call throws, the runtime wraps the error in a TypeInitializationException,
        /// and every later access to this class throws as well.
        /// </summary>
        static ImageSources()
        {
            // Each icon is paired with the identifier of the same name plus the Id suffix. A new
            // icon needs a matching identifier in ElreviaAutomationIds and a property below.
            ModuleOK = new AutomatedTestReadyImageSource(Icons.ModuleOK.ToImageSource(), T.ModuleOKId);
            ModuleError = new AutomatedTestReadyImageSource(Icons.ModuleError.ToImageSource(), T.ModuleErrorId);
            ModuleErrorDiagnosis = new AutomatedTestReadyImageSource(Icons.ModuleErrorDiagnosis.ToImageSource(), T.ModuleErrorDiagnosisId);
            ModuleConnecting = new AutomatedTestReadyImageSource(Icons.ModuleConnecting.ToImageSource(), T.ModuleConnectingId);
            ModuleDiagnosis = new AutomatedTestReadyImageSource(Icons.ModuleDiagnosis.ToImageSource(), T.ModuleDiagnosisId);
            ModuleNoLicense = new AutomatedTestReadyImageSource(Icons.ModuleNoLicense.ToImageSource(), T.ModuleNoLicenseId);
            ModuleNoLicenseDiagnosis = new AutomatedTestReadyImageSource(Icons.ModuleNoLicenseDiagnosis.ToImageSource(), T.ModuleNoLicenseDiagnosisId);
            ModuleRedundancyPassive = new AutomatedTestReadyImageSource(Icons.ModuleRedundancyPassive.ToImageSource(), T.ModuleRedundancyPassiveId);
            ModuleRedundancyPassiveDiagnosis = new AutomatedTestReadyImageSource(Icons.ModuleRedundancyPassiveDiagnosis.ToImageSource(), T.ModuleRedundancyPassiveDiagnosisId);
            ModuleUnknown = new AutomatedTestReadyImageSource(Icons.ModuleUnknown.ToImageSource(), T.ModuleUnknownId);
            ModuleWarning = new AutomatedTestReadyImageSource(Icons.ModuleWarning.ToImageSource(), T.ModuleWarningId);
            ModuleWarningDiagnosis = new AutomatedTestReadyImageSource(Icons.ModuleWarningDiagnosis.ToImageSource(), T.ModuleWarningDiagnosisId);

            // There are six source control states: bound or foreign, each either plain, checked
            // out to me, or checked out to SbElse, and each with its own identifier.
            SourceControlBound = new AutomatedTestReadyImageSource(Icons.SourceControlBound.ToImageSource(), T.SourceControlBoundId);
            SourceControlBoundCheckedOutToMe = new AutomatedTestReadyImageSource(Icons.SourceControlBoundCheckedOutToMe.ToImageSource(), T.SourceControlBoundCheckedOutToMeId);
            SourceControlBoundCheckedOutToSbElse = new AutomatedTestReadyImageSource(Icons.SourceControlBoundCheckedOutToSbElse.ToImageSource(), T.SourceControlBoundCheckedOutToSbElseId);
            SourceControlBoundForeign = new AutomatedTestReadyImageSource(Icons.SourceControlBoundForeign.ToImageSource(), T.SourceControlBoundForeignId);
            SourceControlBoundForeignCheckedOutToMe = new AutomatedTestReadyImageSource(Icons.SourceControlBoundForeignCheckedOutToMe.ToImageSource(), T.SourceControlBoundForeignCheckedOutToMeId);
            SourceControlBoundForeignCheckedOutToSbElse = new AutomatedTestReadyImageSource(Icons.SourceControlBoundForeignCheckedOutToSbElse.ToImageSource(), T.SourceControlBoundForeignCheckedOutToSbElseId);

            // Clean and Download stand apart from the module and source control groups.
            Clean = new AutomatedTestReadyImageSource(Icons.Clean.ToImageSource(), T.CleanId);

            Download = new AutomatedTestReadyImageSource(Icons.Download.ToImageSource(), T.DownloadId);
        }

        /// <summary>
        /// Error, NoLicense, RedundancyPassive and Warning each have a Diagnosis variant. OK,
        /// Connecting and Unknown have none, and ModuleDiagnosis stands alone.
        /// </summary>
        public static AutomatedTestReadyImageSource ModuleOK { get; private set; }

        public static AutomatedTestReadyImageSource ModuleError { get; private set; }

        public static AutomatedTestReadyImageSource ModuleErrorDiagnosis { get; private set; }

        public static AutomatedTestReadyImageSource ModuleConnecting { get; private set; }

        public static AutomatedTestReadyImageSource ModuleDiagnosis { get; private set; }

        public static AutomatedTestReadyImageSource ModuleNoLicense { get; private set; }

        public static AutomatedTestReadyImageSource ModuleNoLicenseDiagnosis { get; private set; }

        public static AutomatedTestReadyImageSource ModuleRedundancyPassive { get; private set; }

        public static AutomatedTestReadyImageSource ModuleRedundancyPassiveDiagnosis { get; private set; }

        public static AutomatedTestReadyImageSource ModuleUnknown { get; private set; }

        public static AutomatedTestReadyImageSource ModuleWarning { get; private set; }

        public static AutomatedTestReadyImageSource ModuleWarningDiagnosis { get; private set; }

        public static AutomatedTestReadyImageSource SourceControlBound { get; private set; }
        public static AutomatedTestReadyImageSource SourceControlBoundCheckedOutToMe { get; private set; }
        public static AutomatedTestReadyImageSource SourceControlBoundCheckedOutToSbElse { get; private set; }
        public static AutomatedTestReadyImageSource SourceControlBoundForeign { get; private set; }
        public static AutomatedTestReadyImageSource SourceControlBoundForeignCheckedOutToMe { get; private set; }
        public static AutomatedTestReadyImageSource SourceControlBoundForeignCheckedOutToSbElse { get; private set; }

        public static AutomatedTestReadyImageSource Clean { get; private set; }

        public static AutomatedTestReadyImageSource Download { get; private set; }
    }
}
