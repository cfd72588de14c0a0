/*
 * Checks whether a target application's folder meets install requirements and reports the result
 * in a fixed three-line format on standard output. Main reads numbered Check sections from
 * Checker.ini in the working directory. Each section either checks an assembly's version against
 * optional bounds, with an optional file-copy patch when a bound fails, or compares a registry
 * value with a minimum. Main then adds custom Report sections and runs RebootDetector.exe if it is
 * present. The helpers append to Main's shared codes and logs lists and reuse its StringBuilder,
 * so their call order matters: CheckPatchingOnFail inspects the last code that
 * CheckVersionBoundary appended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;

namespace Checker
{
    class Program
    {
        /// <summary>
        /// Capacity of each buffer passed to GetPrivateProfileString; longer INI values come back
        /// truncated rather than failing.
        /// </summary>
        private const int StringBuilderIniReaderMaxSize = 1024;
        /// <summary>
        /// Maps each message key to texts per lowercase language code, where the empty-string entry
        /// is the fallback used by Translate. Placeholders are filled by string.Format at the call
        /// sites; the registry messages put the current value in {2} and the minimum in {3},
        /// matching the argument order in CheckRegistryKey.
        /// </summary>
        static readonly Dictionary<string, Dictionary<string, string>> Localization = new Dictionary<string, Dictionary<string, string>>
        {
            { DevelopmentInfo, new Dictionary<string, string>
                {
                    {"", "Development mode activated." },
                    {"de", "Entwicklungsmodus aktiviert." }
                } },
            { ExceptionOccured, new Dictionary<string, string>
                {
                    {"", "Exception occured:\n" },
                    {"de", "Ein Ausnahmefehler ist aufgetreten:\n" }
                } },
            { RequirementsMissing, new Dictionary<string, string>
                {
                    {"", "Requirements definition file is missing at " },
                    {"de", "Die Anforderungsdefinition wurde nicht gefunden auf " }
                } },
            { AssemblyMissing, new Dictionary<string, string>
                {
                    {"", "Assembly file is missing at " },
                    {"de", "Die Assembly wurde nicht gefunden auf " }
                } },
            { AssemblyException, new Dictionary<string, string>
                {
                    {"", "Assembly load exception occured:\n " },
                    {"de", "Ein Ausnahmefehler beim Laden der Assembly ist aufgetreten:\n" }
                } },
            { CantDecodeMinVersion, new Dictionary< string, string>
                {
                    {"", "Invalid minimal version: " },
                    {"de", "Minimalversion ungültig: " }
                } },
            { VersionTooLow, new Dictionary<string, string>
                {
                    {"", "Version {1} of assembly {0} is lower than {2}." },
                    {"de", "Die Version {1} der Assembly {0} ist kleiner als {2}." }
                } },
            { CantDecodeMaxVersion, new Dictionary<string, string>
                {
                    {"", "Invalid maximum version: " },
                    {"de", "Maximalversion ungültig: " }
                } },
            { VersionTooHigh, new Dictionary<string, string>
                {
                    {"", "Version {1} of assembly {0} is greater than {2}." },
                    {"de", "Die Version {1} der Assembly {0} ist grösser als {2}." }
                } },
            { DetectorTimeout, new Dictionary<string, string>
                {
                    {"", "Reboot detector did not respond within 5s. Assuming that no reboot is required." },
                    {"de", "Die Neustart-Erkennung hat nicht innerhalb von 5s reagiert. Es wird angenommen, das kein Neustart erforderlich ist." }
                } },
            { RebootDetected, new Dictionary<string, string>
                {
                    {"", "Windows update needs a computer restart. Please complete all Windows updates before installing this package." },
                    {"de", "Windows Update benötigt einen Neustart des Computers. Bitte vervollständigen Sie alle laufende Updates bevor Sie dieses Paket installieren." }
                } },
            { AssemblyMissingOk, new Dictionary<string, string>
                {
                    {"", "Missing assembly file ignored at " },
                    {"de", "Optionale Assembly nicht gefunden auf " }
                } },
            { VersionOk, new Dictionary<string, string>
                {
                    {"", "Version {1} of assembly {0} accepted." },
                    {"de", "Die Version {1} der Assembly {0} wurde akzeptiert." }
                } },
            { PatchInfo, new Dictionary<string, string>
                {
                    {"", "Patched from {0} to {1}." },
                    {"de", "Patch von {0} auf {1} durchgeführt." }
                } },
            { RegistryKeyMatchRequirements, new Dictionary<string, string>
                {
                    {"", "Your PC complies with the requirements: path '{0}', key name '{1}', min value '{3}' and current value '{2}'" },
                    {"de", "Ihr Computer erfüllt die Mindestanforderung mit Pfad '{0}', Schlüsselnamen '{1}', min. Wert '{3}' und aktuellen Wert '{2}'" }
                } },
            { RegistryKeyMissRequirements, new Dictionary<string, string>
                {
                    {"", "Your PC does not comply with the requirements: path '{0}', key name '{1}', min value '{3}' and current value '{2}'" },
                    {"de", "Ihr Computer erfüllt NICHT die Mindestanforderung mit Pfad '{0}', Schlüsselnamen '{1}', min. Wert '{3}' und aktuellen Wert '{2}'" }
                } }
        };
        /// <summary>
        /// Keys into Localization; being const, they can be used by the static initializer above
        /// even though they are declared after it.
        /// </summary>
        private const string DevelopmentInfo = "DevelopmentInfo";
        private const string ExceptionOccured = "ExceptionOccured";
        private const string RequirementsMissing = "RequirementsMissing";
        private const string AssemblyMissing = "AssemblyMissing";
        private const string AssemblyException = "AssemblyException";
        private const string CantDecodeMinVersion = "CantDecodeMinVersion";
        private const string VersionTooLow = "VersionTooLow";
        private const string CantDecodeMaxVersion = "CantDecodeMaxVersion";
        private const string VersionTooHigh = "VersionTooHigh";
        private const string DetectorTimeout = "DetectorTimeout";
        private const string RebootDetected = "RebootDetected";
        private const string AssemblyMissingOk = "AssemblyMissingOk";
        private const string VersionOk = "VersionOk";
        private const string PatchInfo = "PatchInfo";
        private const string RegistryKeyMatchRequirements = "RegistryKeyMatchRequirements";
        private const string RegistryKeyMissRequirements = "RegistryKeyMissRequirements";
        /// <summary>
        /// Win32 INI reader: it copies the value of lpKeyName in section lpAppName into
        /// lpReturnedString, or lpDefault when the section or key is absent.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);
        /// <summary>
        /// Both file names are resolved against Environment.CurrentDirectory, not against the
        /// target's folder.
        /// </summary>
        private const string RequirementsFile = "Checker.ini";
        private const string RebootDetector = "RebootDetector.exe";
        /// <summary>
        /// Looks up the exact lowercased language, then the "" fallback, then returns the key
        /// itself. Example: ("VersionOk", "DE") gives the German text, ("VersionOk", "fr") gives
        /// the English one, and an unknown key "Foo" comes back as "Foo". language must not be
        /// null.
        /// </summary>
        static string Translate(string key, string language)
        {
            if (!Localization.ContainsKey(key))
            {
                return key;
            }
            language = language.ToLower();
            var l = Localization[key];
            if (l.ContainsKey(language))
            {
                return l[language];
            }
            if (l.ContainsKey(""))
            {
                return l[""];
            }
            return key;
        }
        private const string ArtifactName = "Checker";
        /// <summary>
        /// Arguments: target file path, optional language code, optional development flag; returns
        /// -1 when problems were found, 0 otherwise.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                // Uses the same output format as the normal path: name line, code line, message
                // line.
                Console.Out.WriteLine(ArtifactName + "\n-1\nNo target parameter specified, aborting check procedure!");
                return -1;
            }
            string target = args[0];

            var codes = new List<int>();
            var logs = new List<string>();

            string language = "";
            if (args.Length < 2)
            {
                // Code 1 is informational and does not set problems; the empty language makes
                // Translate fall back to the "" texts.
                codes.Add(1);
                logs.Add("No language set, defaulting to EN.");
            }
            else
            {
                language = args[1].ToLower();
            }

            bool developmentMode = false;
            if (args.Length > 2)
            {
                try
                {
                    // Convert.ToBoolean accepts only "true"/"false" in any case; other text throws
                    // and is swallowed, leaving false.
                    developmentMode = Convert.ToBoolean(args[2]);
                }
                catch { }
            }
            if (developmentMode)
            {
                codes.Add(2);
                logs.Add(Translate(DevelopmentInfo, language));
            }


            // Set by any failing check; it decides both the leading status code and the exit code.
            bool problems = false;
            try
            {
                // target is a file path whose directory becomes the base for assembly and patch
                // destination paths, e.g. "C:\App\app.exe" becomes "C:\App".
                target = Path.GetDirectoryName(target);
                // Check Checker.ini
                var requires = Path.Combine(Environment.CurrentDirectory, RequirementsFile);
                // When the INI file is missing, every check is skipped (code -11), but reboot
                // detection below still runs.
                if (File.Exists(requires))
                {
                    // Scans Check0, Check1, ... in order; the while condition stays true after
                    // i++, so the loop ends only through break, at the first section with neither
                    // a Path nor a complete registry definition.
                    int i = -1;
                    string assemblyFile;
                    var sb = new StringBuilder(StringBuilderIniReaderMaxSize);
                    do
                    {
                        i++;
                        GetPrivateProfileString("Check" + i.ToString(), "Path", "", sb, (uint)sb.Capacity, requires);
                        assemblyFile = sb.ToString();
                        if (string.IsNullOrWhiteSpace(assemblyFile))
                        {
                            // A section without Path is read as a registry check; if that is
                            // incomplete too, the scan stops and no later Check sections are read.
                            if (!GetRegistryCheckFromIniFile(i, requires, out var pathToRegistryEntry, out var keyName, out var minValue))
                            {
                                break;
                            }
                            if (!CheckRegistryKey(pathToRegistryEntry, keyName, minValue, logs, language, codes))
                            {
                                problems = true;
                            }
                            continue;
                        }
                        // Path is relative to the target folder; an absolute Path value replaces
                        // the folder, as Path.Combine does.
                        assemblyFile = Path.Combine(target, assemblyFile);
                        if (!File.Exists(assemblyFile))
                        {
                            GetPrivateProfileString("Check" + i.ToString(), "IgnoreMissing", "false", sb, (uint)sb.Capacity, requires);
                            string cleanString = sb.ToString().Trim().ToLower();
                            // IgnoreMissing counts as true when its lowercased first character is
                            // 't' or '1', e.g. "True" or "1"; the default "false" or an empty
                            // value make the missing file a failure (code -1).
                            if (cleanString.Length == 0 || (cleanString[0] != 't' && cleanString[0] != '1'))
                            {
                                problems = true;
                                codes.Add(-1);
                                logs.Add(Translate(AssemblyMissing, language) + assemblyFile);
                            }
                            else
                            {
                                logs.Add(Translate(AssemblyMissingOk, language) + assemblyFile);
                            }
                            continue;
                        }
                        AssemblyName targetAssembly;
                        try
                        {
                            // Reads only the assembly identity from the file; a file that is not a
                            // .NET assembly throws and gives code -2.
                            targetAssembly = AssemblyName.GetAssemblyName(assemblyFile);
                        }
                        catch (Exception ex)
                        {
                            problems = true;
                            codes.Add(-2);
                            logs.Add(Translate(AssemblyException, language) + ex);
                            continue;
                        }
                        // The lower bound is checked first; when it fails, the upper bound is
                        // never checked, and a successful patch lets the section pass without
                        // re-reading the patched file's version.
                        if (!CheckVersionBoundary(i, sb, requires, codes, logs, language, targetAssembly, assemblyFile, false))
                        {
                            // Lowerbound: Check for patching only if both versions are set (meaning both not setting shouldn't trigger patching!)
                            if (!CheckPatchingOnFail(i, sb, requires, codes, logs, language, target))
                            {
                                problems = true;
                            }
                            continue;
                        }
                        // Upperbound: Also check for patching only if both versions are set (meaning both not setting shouldn't trigger patching!)
                        if (!CheckVersionBoundary(i, sb, requires, codes, logs, language, targetAssembly, assemblyFile, true)
                             && !CheckPatchingOnFail(i, sb, requires, codes, logs, language, target))
                        {
                            problems = true;
                        }
                    } while (i > -1);
                    // Read custom reports?
                    i = -1;
                    // Appends Report0, Report1, ... until a section has no Code; each adds its
                    // code and a "REPORT code:payload" line.
                    do
                    {
                        i++;
                        GetPrivateProfileString("Report" + i.ToString(), "Code", "", sb, (uint)sb.Capacity, requires);
                        var codeString = sb.ToString();
                        if (string.IsNullOrWhiteSpace(codeString))
                        {
                            break;
                        }
                        GetPrivateProfileString("Report" + i.ToString(), "Payload", "", sb, (uint)sb.Capacity, requires);
                        // A non-numeric Code throws into the outer catch (code -10), which also
                        // skips the reboot detection below.
                        var code = Convert.ToInt32(codeString);
                        codes.Add(code);
                        logs.Add($"REPORT {code}:{sb.ToString()}");
                    } while (i > -1);
                }
                else
                {
                    problems = true;
                    codes.Add(-11);
                    logs.Add(Translate(RequirementsMissing, language) + requires);
                }
                #region Reboot
                var detector = Path.Combine(Environment.CurrentDirectory, RebootDetector);
                if (File.Exists(detector))
                {
                    // The detector's exit code signals a pending reboot: nonzero means a reboot is
                    // required.
                    Process detectReboot = Process.Start(new ProcessStartInfo(detector) { CreateNoWindow = true });
                    // Waits at most 5000 ms; a timeout adds informational code 3 and does not set
                    // problems.
                    if (!detectReboot.WaitForExit(5000))
                    {
                        // A timeout is ok, probably...?
                        codes.Add(3);
                        logs.Add(Translate(DetectorTimeout, language));
                    }
                    else if (detectReboot.ExitCode != 0)
                    {
                        problems = true;
                        codes.Add(-20);
                        logs.Add(Translate(RebootDetected, language));
                    }
                    // else: all good!
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any unexpected exception, e.g. from Process.Start or Registry.GetValue, ends the
                // remaining checks with code -10.
                problems = true;
                codes.Add(-10);
                logs.Add(Translate(ExceptionOccured, language) + ex);
            }
            // Puts the overall status first, so a clean run without a language argument prints
            // "0,1".
            codes.Insert(0, problems ? -1 : 0);
            Console.Out.WriteLine(ArtifactName);
            Console.Out.WriteLine(string.Join(",", codes));
            // Messages are separated by "---" lines; with no messages this line is empty.
            Console.Out.WriteLine(string.Join("\n---\n", logs));
            return problems ? -1 : 0;
        }

        /// <summary>
        /// Reads RegistryPath, KeyName and MinWindowsVersion from section Check{n}. It returns
        /// false if any of them is blank or the minimum is not an integer, and Main treats that as
        /// the end of the Check sections. On failure the out values may hold partial data.
        /// </summary>
        private static bool GetRegistryCheckFromIniFile(int sectionIndex, string iniFileName, out string pathToRegistryEntry, out string keyName, out int minValue)
        {
            var sbPath = new StringBuilder(StringBuilderIniReaderMaxSize);
            var sbKeyname = new StringBuilder(StringBuilderIniReaderMaxSize);
            var sbMinValue = new StringBuilder(StringBuilderIniReaderMaxSize);
            keyName = string.Empty;
            minValue = 0;

            GetPrivateProfileString("Check" + sectionIndex.ToString(), "RegistryPath", string.Empty, sbPath, StringBuilderIniReaderMaxSize, iniFileName);
            pathToRegistryEntry = sbPath.ToString();
            if(string.IsNullOrWhiteSpace(pathToRegistryEntry))
            {
                return false;
            }
            GetPrivateProfileString("Check" + sectionIndex.ToString(), "KeyName", string.Empty, sbKeyname, StringBuilderIniReaderMaxSize, iniFileName);
            keyName = sbKeyname.ToString();
            if(string.IsNullOrWhiteSpace(keyName))
            {
                return false;
            }
            GetPrivateProfileString("Check" + sectionIndex.ToString(), "MinWindowsVersion", string.Empty, sbMinValue, StringBuilderIniReaderMaxSize, iniFileName);
            // Only whole numbers parse; a value such as "10.0" fails and ends the scan.
            if(!int.TryParse(sbMinValue.ToString(), out minValue))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Registry.GetValue expects a full key path starting with a hive name such as
        /// "HKEY_LOCAL_MACHINE\..."; it returns null when the key does not exist and the given
        /// default (null) when the value is missing. An unknown hive name throws into Main's outer
        /// catch.
        /// </summary>
        private static bool CheckRegistryKey(string pathToRegistryEntry, string keyName, int minValue, ICollection<string> logs, string language, ICollection<int> codes)
        {
            string logMsg;
            var regKey = Registry.GetValue(pathToRegistryEntry, keyName, null);
            // A missing or non-integer value becomes -1, so it fails any minimum of 0 or more.
            if(regKey == null || !int.TryParse(regKey.ToString(), out int realValue))
            {
                realValue = -1;
            }
            var meetsMinRequirement = realValue >= minValue;
            if(meetsMinRequirement)
            {
                logMsg = Translate(RegistryKeyMatchRequirements, language);
            }
            else
            {
                logMsg = Translate(RegistryKeyMissRequirements, language);
                // Only failures add a code (-30); a match adds just the log line.
                codes.Add(-30);
            }
            logs.Add(string.Format(logMsg, pathToRegistryEntry, keyName, realValue, minValue));
            return meetsMinRequirement;
        }

        /// <summary>
        /// Checks one bound, MinVersion or MaxVersion, of section Check{i}. A blank bound passes
        /// silently. An unparseable bound adds -3 or -4, which CheckPatchingOnFail refuses to
        /// patch. A violated bound adds -5 or -6 and returns false. Both bounds are inclusive.
        /// </summary>
        private static bool CheckVersionBoundary(int i, StringBuilder sb, string requires, List<int> codes, List<string> logs, string language, AssemblyName assembly, string path, bool upperBoundary)
        {
            GetPrivateProfileString("Check" + i.ToString(), upperBoundary ? "MaxVersion" : "MinVersion", "", sb, (uint)sb.Capacity, requires);
            var versionString = sb.ToString();
            if (!string.IsNullOrWhiteSpace(versionString))
            {
                Version toBeChecked;
                if (!Version.TryParse(versionString, out toBeChecked))
                {
                    codes.Add(upperBoundary ? -4 : -3);
                    logs.Add(Translate(upperBoundary ? CantDecodeMaxVersion : CantDecodeMinVersion, language) + versionString);
                    return false;
                }
                // Note: It is no error to use -1 for build and/or revision, so we'll need to rebuild the version to ignore these (copy value while deep-copying into new version)
                toBeChecked = new Version(toBeChecked.Major, toBeChecked.Minor, toBeChecked.Build < 0 ? 0 : toBeChecked.Build, toBeChecked.Revision < 0 ? 0 : toBeChecked.Revision);
                if ((assembly.Version < toBeChecked && !upperBoundary) || (assembly.Version > toBeChecked && upperBoundary))
                {
                    codes.Add(upperBoundary ? -6 : -5);
                    logs.Add(string.Format(Translate(upperBoundary ? VersionTooHigh : VersionTooLow, language), path, assembly.Version, toBeChecked));
                    return false;
                }
                // Logged once per bound that passes, so a section with both bounds set adds two
                // such lines.
                logs.Add(string.Format(Translate(VersionOk, language), path, assembly.Version));
            }
            return true;
        }
        /// <summary>
        /// Copies replacement files after a failed bound, but only when the last code is -5 or -6
        /// from CheckVersionBoundary. With any other last code, or an empty list, it returns false
        /// and the failure stands.
        /// </summary>
        private static bool CheckPatchingOnFail(int i, StringBuilder sb, string requires, List<int> codes, List<string> logs, string language, string target)
        {
            var lastCode = codes.Count - 1;
            if (lastCode == -1)
            {
                return false;
            }
            var code = codes[lastCode];
            // Allow only after version checks (to refrain overwriting something own by the system by accident... if this happens anyways, it's certainly a bug that has to be fixed!... or it's this bug... :P)
            if (code != -6 && code != -5)
            {
                return false;
            }
            // We need to patch a file if version is either too low or too high
            int j = -1;
            bool patched = false;
            bool error = false;
            // Reads PatchFrom0/PatchTo0, PatchFrom1/PatchTo1, ... until either value of a pair is
            // blank; sb is reused, so each value is copied to a string before the next read.
            do
            {
                j++;
                GetPrivateProfileString("Check" + i.ToString(), "PatchFrom" + j.ToString(), "", sb, (uint)sb.Capacity, requires);
                var patchFrom = sb.ToString();
                GetPrivateProfileString("Check" + i.ToString(), "PatchTo" + j.ToString(), "", sb, (uint)sb.Capacity, requires);
                var patchTo = sb.ToString();
                if (string.IsNullOrWhiteSpace(patchFrom) || string.IsNullOrWhiteSpace(patchTo))
                {
                    // If no pair exists at all, patched stays false and the -5/-6 code remains.
                    break;
                }
                try
                {
                    // Sources are resolved against the working directory and destinations against
                    // the target folder; File.Copy overwrites existing destinations.
                    patchFrom = Path.GetFullPath(Path.Combine(Environment.CurrentDirectory, patchFrom));
                    patchTo = Path.GetFullPath(Path.Combine(target, patchTo));
                    File.Copy(patchFrom, patchTo, true);
                    logs.Add(string.Format(Translate(PatchInfo, language), patchFrom, patchTo));
                    patched = true;
                }
                catch (Exception ex)
                {
                    // A failed copy adds -7 and the loop goes on with the remaining pairs.
                    error = true;
                    codes.Add(-7);
                    logs.Add(Translate(ExceptionOccured, language) + ex);
                }
            } while (j > -1);
            if (patched)
            {
                // lastCode still indexes the -5/-6 entry, because only -7 entries were appended
                // after it.
                codes.RemoveAt(lastCode);
            }
            // If some copies succeed and others fail, the bound failure code is removed, but -7
            // stays and false is returned, so Main still flags a problem.
            return patched && !error;
        }
    }
}
