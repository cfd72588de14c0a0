/*
 * Answers licensing queries for plug-ins whose LicenseProtectionData starts with "CodeMeter".
 * CheckLicense looks for a dongle by the firm and product codes in the next two entries.
 * ReportMissingLicenses turns such entries into RequiredLicenseInfo items and shows them in a
 * MissingLicenseDialog. Any other protection scheme counts as unlicensed in CheckLicense and is
 * skipped when reporting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _3S.ElreVia.CodeMeter;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Licensing;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class LicensingInitializationReporter : ILicensingInitializationReporter
    {
        public bool CheckLicense(PlugInInformation plugInInfo)
        {
            if (plugInInfo == null)
            {
                throw new ArgumentNullException(nameof(plugInInfo));
            }

            if (plugInInfo.LicenseProtectionData == null)
            {
                throw new ArgumentNullException("LicenseProtectionData");
            }

            // Expects at least three entries. A missing entry, a non-numeric code or a failing
            // lookup is swallowed and yields false. The found dongle is disposed right away, so
            // only its presence matters.
            if (plugInInfo.LicenseProtectionData.Length != 0 && plugInInfo.LicenseProtectionData[0] == "CodeMeter")
            {
                try
                {
                    var firmCode = uint.Parse(plugInInfo.LicenseProtectionData[1]);
                    var productCode = uint.Parse(plugInInfo.LicenseProtectionData[2]);

                    using (CodeMeterDongle.FindByProductCode(firmCode, productCode, false, false))
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        public bool ReportMissingLicenses(IEnumerable<PlugInInformation> plugInInfos)
        {
            var list = new List<RequiredLicenseInfo>();
            if (plugInInfos != null)
            {
                foreach (var info in plugInInfos)
                {
                    // Entries need five items: the scheme, the firm code, the product code, then
                    // two strings passed on as they are. Shorter or unparsable entries are dropped
                    // silently, and the others are still reported.
                    if (info.LicenseProtectionData.Length != 0 && info.LicenseProtectionData[0] == "CodeMeter")
                    {
                        try
                        {
                            var firmCode = uint.Parse(info.LicenseProtectionData[1]);
                            var productCode = uint.Parse(info.LicenseProtectionData[2]);
                            var iw = info.LicenseProtectionData[3];
                            var helpFileUrl = info.LicenseProtectionData[4];

                            list.Add(new RequiredLicenseInfo(firmCode, productCode, info.Title, info.Description, info.Company, iw, helpFileUrl, false));
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return ReportMissingLicences(list);
        }

        /// <summary>
        /// Shows the dialog modally. Continue gives true and Ignore gives false. Cancel, or any
        /// other result, ends the process with exit code 1, so the return after it is never
        /// reached.
        /// </summary>
        protected virtual bool ReportMissingLicences(List<RequiredLicenseInfo> missingLicenses)
        {
            var missingLicenseDialog = new MissingLicenseDialog
            {
                ShowInTaskbar = true,
                ShowIcon = true
            };
            missingLicenseDialog.Initialize(missingLicenses, MissingLicenseDialogUsage.Start);
            missingLicenseDialog.ShowDialog();
            switch (missingLicenseDialog.Result)
            {
                case MissingLicenseDialogResult.Continue:
                    return true;
                case MissingLicenseDialogResult.Ignore:
                    return false;
                case MissingLicenseDialogResult.Cancel:
                default:
                    Environment.Exit(1);
                    return false;
            }
        }
    }
}
