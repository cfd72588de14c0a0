/*
 * Exposes embedded resource icons as static properties that the static constructor loads once,
 * before any member of Icons is first used. They fall into module status icons with diagnosis
 * variants, source control binding states, and two 32x32 action images.
 */
using Zallevia.FunctionTool.ElreViaService.Properties;
using System.Drawing;

namespace Zallevia.FunctionTool.ElreViaService
{
    public static class Icons
    {
        /// <summary>
        /// Every property is assigned only here, because the setters are private. All callers
        /// therefore share the same Icon instances taken from Resources.
        /// </summary>
        static Icons()
        {
            ModuleOK = Resources.Module_Ok;
            ModuleError = Resources.Module_Error;
            ModuleErrorDiagnosis = Resources.Module_Error_Diagnosis;
            ModuleConnecting = Resources.Module_Connecting;
            ModuleDiagnosis = Resources.Module_Diagnosis;
            ModuleNoLicense = Resources.Module_NoLicense;
            ModuleNoLicenseDiagnosis = Resources.Module_NoLicense_Diagnosis;
            ModuleRedundancyPassive = Resources.Module_RedundancyPassive;
            ModuleRedundancyPassiveDiagnosis = Resources.Module_RedundancyPassive_Diagnosis;
            ModuleUnknown = Resources.Module_Unknown;
            ModuleWarning = Resources.Module_Warning;
            ModuleWarningDiagnosis = Resources.Module_Warning_Diagnosis;

            // There are two binding groups, SourceControlBound and SourceControlBoundForeign, and
            // each has a plain state plus CheckedOutToMe and CheckedOutToSbElse variants.
            SourceControlBound = Resources.SourceControl_Bound;
            SourceControlBoundCheckedOutToMe = Resources.SourceControl_Bound_CheckedOutToMe;
            SourceControlBoundCheckedOutToSbElse = Resources.SourceControl_Bound_CheckedOutToSbElse;
            SourceControlBoundForeign = Resources.SourceControl_BoundForeign;
            SourceControlBoundForeignCheckedOutToMe = Resources.SourceControl_BoundForeign_CheckedOutToMe;
            SourceControlBoundForeignCheckedOutToSbElse = Resources.SourceControl_BoundForeign_CheckedOutToSbElse;

            // Only these two resources carry a size in their names.
            Clean = Resources.Clean_32x32;
            Download = Resources.Download_32x32;
        }

        /// <summary>
        /// Any of these is null only if its resource entry returned null when the static
        /// constructor ran.
        /// </summary>
        public static Icon ModuleOK { get; private set; }
        public static Icon ModuleError { get; private set; }
        public static Icon ModuleErrorDiagnosis { get; private set; }
        public static Icon ModuleConnecting { get; private set; }
        public static Icon ModuleDiagnosis { get; private set; }
        public static Icon ModuleNoLicense { get; private set; }
        public static Icon ModuleNoLicenseDiagnosis { get; private set; }
        public static Icon ModuleRedundancyPassive { get; private set; }
        public static Icon ModuleRedundancyPassiveDiagnosis { get; private set; }
        public static Icon ModuleUnknown { get; private set; }
        public static Icon ModuleWarning { get; private set; }
        public static Icon ModuleWarningDiagnosis { get; private set; }

        public static Icon SourceControlBound { get; private set; }
        public static Icon SourceControlBoundCheckedOutToMe { get; private set; }
        public static Icon SourceControlBoundCheckedOutToSbElse { get; private set; }
        public static Icon SourceControlBoundForeign { get; private set; }
        public static Icon SourceControlBoundForeignCheckedOutToMe { get; private set; }
        public static Icon SourceControlBoundForeignCheckedOutToSbElse { get; private set; }

        public static Icon Clean { get; private set; }
        public static Icon Download { get; private set; }
    }
}
