/*
 * Builds paths for per-profile menu, keyboard and toolbar option files in two families. The
 * user-specific paths use an OEM customization hook if one is defined; otherwise they use the
 * product path component plus the profile under the user's application data folder, optionally
 * creating that folder. The standard paths use a hook or a file in the engine settings folder.
 * When asked, they fall back to an older profile-less name if that file is missing. A null profile
 * always means the current profile.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class SettingsHelper
    {
        /// <summary>
        /// Gets the path of the startElreVia settings file for the menu structure.
        /// </summary>
        /// <param name="profile">If null, the current profile is used.</param>
        public static string GetElreViaOptMenuPath(string profile, string user, bool createDirectoryIfNotExisting)
        {
            return GetElreViaOptXxxPath(profile, user, createDirectoryIfNotExisting, "menu", "ElreViaOptMenuPathFunc");
        }

        /// <summary>
        /// Gets the path of the startElreVia settings file for the keyboard definitions.
        /// </summary>
        /// <param name="profile">If null, the current profile is used.</param>
        public static string GetElreViaOptKeybPath(string profile, string user, bool createDirectoryIfNotExisting)
        {
            return GetElreViaOptXxxPath(profile, user, createDirectoryIfNotExisting, "keyb", "ElreViaOptKeybPathFunc");
        }

        /// <summary>
        /// Gets the path of the startElreVia settings file for the toolbar.
        /// </summary>
        /// <param name="profile">If null, the current profile is used.</param>
        public static string GetElreViaOptTbarPath(string profile, string user, bool createDirectoryIfNotExisting)
        {
            return GetElreViaOptXxxPath(profile, user, createDirectoryIfNotExisting, "tbar", "ElreViaOptTbarPathFunc");
        }

        /// <summary>
        /// ext picks the file suffix, and hook names the OEM value that, if present, replaces the
        /// built-in naming entirely. For example, profile Std, ext menu and a product component P
        /// give AppData\P\P (Std).opt.menu.
        /// </summary>
        private static string GetElreViaOptXxxPath(string profile, string user, bool createDirectoryIfNotExisting, string ext, string hook)
        {
            if (profile == null)
            {
                profile = APEnvironment.ProfileName;
            }
            string filename = String.Empty;
            if (APEnvironment.Engine.OEMCustomization.HasValue(null, hook))
            {
                // The hook value is cast to a Func taking profile and user, so a value of any
                // other delegate type makes the cast throw.
                filename = (string)((Func<string, string, string>)APEnvironment.Engine.OEMCustomization.GetValue(null, hook))(profile, user);
            }
            else
            {
                string file = APEnvironment.Engine.OEMCustomization.ProductPathComponent + " (" + profile + ").opt." + ext;
                // Only the file name is sanitized; the product folder component is combined as is.
                // For example, profile A:B gives P (A_B).opt.menu.
                file = MakeValidFileName(file);
                filename = GetApplicationDataFolder(user);
                filename = Path.Combine(filename, APEnvironment.Engine.OEMCustomization.ProductPathComponent);
                filename = Path.Combine(filename, file);
            }
            // Only the folder is created, never the file, and this applies to hook results as
            // well.
            if (createDirectoryIfNotExisting)
            {
                string strDir = Path.GetDirectoryName(filename);
                if (!Directory.Exists(strDir))
                {
                    Directory.CreateDirectory(strDir);
                }
            }
            return filename;
        }

        /// <summary>
        /// Gets the path of the standard settings file (for the menu structure).
        /// </summary>
        /// <param name="stProfile">If null, the current profile is used.</param>
        public static string GetStandardOptMenuPath(string stProfile, bool bFallbackIfFileDoesNotExist)
        {
            return GetStandardOptXxxPath(stProfile, bFallbackIfFileDoesNotExist, "menu", "StandardOptMenuPathFunc", "StandardOptMenuPath");
        }

        /// <summary>
        /// Gets the path of the standard settings file (for the keyboard definitions).
        /// </summary>
        /// <param name="stProfile">If null, the current profile is used.</param>
        public static string GetStandardOptKeybPath(string stProfile, bool bFallbackIfFileDoesNotExist)
        {
            return GetStandardOptXxxPath(stProfile, bFallbackIfFileDoesNotExist, "keyb", "StandardOptKeybPathFunc", "StandardOptKeybPath");
        }

        /// <summary>
        /// Gets the path of the standard settings file (for the toolbar).
        /// </summary>
        /// <param name="stProfile">If null, the current profile is used.</param>
        public static string GetStandardOptTbarPath(string stProfile, bool bFallbackIfFileDoesNotExist)
        {
            return GetStandardOptXxxPath(stProfile, bFallbackIfFileDoesNotExist, "tbar", "StandardOptTbarPathFunc", "StandardOptTbarPath");
        }

        /// <summary>
        /// hookProfile supplies a per-profile name through a Func of the profile, while
        /// hookFallback supplies the older name as a plain string.
        /// </summary>
        private static string GetStandardOptXxxPath(string profile, bool fallbackIfFileDoesNotExist, string ext, string hookProfile, string hookFallback)
        {
            if (profile == null)
            {
                profile = APEnvironment.ProfileName;
            }
            string filename;
            if (APEnvironment.Engine.OEMCustomization.HasValue(null, hookProfile))
            {
                filename = (string)((Func<string, string>)APEnvironment.Engine.OEMCustomization.GetValue(null, hookProfile))(profile);
            }
            else
            {
                string file = "Standard (" + profile + ").opt." + ext;
                file = MakeValidFileName(file);
                filename = Path.Combine(APEnvironment.Engine.SettingsFolder, file);
            }
            // The name is returned as is when the file exists or when no fallback is wanted, so
            // callers may receive the path of a file that does not exist.
            if (_3S.ElreVia.Utilities.AuthFile.Exists(filename) || !fallbackIfFileDoesNotExist)
            {
                return filename;
            }

            // fallback: old name
            if (APEnvironment.Engine.OEMCustomization.HasValue(null, hookFallback))
            {
                return APEnvironment.Engine.OEMCustomization.GetStringValue(null, hookFallback);
            }
            // The fallback ignores the profile entirely. For example, ext keyb gives
            // Standard.opt.keyb in the settings folder.
            return Path.Combine(APEnvironment.Engine.SettingsFolder, "Standard." + "opt." + ext);
        }

        private static string GetApplicationDataFolder(string user)
        {
            string founderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if ((user == null) || (user == Environment.UserName))
            {
                return founderPath;
            }
            else
            {
                // For another user, this swaps the current user's name segment in the own AppData
                // path for the given user's. The whole result comes back upper-cased because the
                // replacement runs on an upper-invariant copy. If the segment is not found, only
                // the case changes.
                return founderPath.ToUpperInvariant().Replace((@"\" + Environment.UserName + @"\").ToUpperInvariant(), (@"\" + user + @"\").ToUpperInvariant());
            }
        }

        private static string MakeValidFileName(string stFileName)
        {
            // Every character in the platform's invalid list, path separators included, becomes an
            // underscore.
            var arrInvalidChars = Path.GetInvalidFileNameChars();
            foreach (char chInvalid in arrInvalidChars)
            {
                stFileName = stFileName.Replace(chInvalid, '_');
            }
            return stFileName;
        }

    }
}
