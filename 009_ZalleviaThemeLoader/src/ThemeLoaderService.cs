/*
 * Loads a versioned theme for a WPF UserControl by loading theme DLLs whose path contains the host
 * assembly's name from a folder beside the component manager's common folder. It reads a version
 * number from a matching theme folder and uses it in the pack URIs whose dictionaries are merged
 * into the host's resources. Failures while locating files fall back to a fixed version, and
 * failures while merging are swallowed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using _3S.ElreVia.Core.Components;

namespace Zallevia.ThemeLoader
{
    public static class ThemeLoaderService
    {

        public static void LoadZalleviaThemeDlls(UserControl host)
        {
            var assemblyName = host.GetType().Assembly.GetName().Name;
            var commonDirInfo = Directory.GetParent(ComponentManager.Singleton.CommonFolder);
            string themeVersion;

            try
            {
                var themePath = Path.Combine(commonDirInfo?.FullName, "Zallevia", "ZalleviaThemes", "Zallevia.Robotics.plugin.ZalleviaTheme");

                // Matching is by substring of the full path, so a DLL in any subfolder whose path
                // contains the assembly name is loaded; a missing folder throws and leads to the
                // fallback version.
                Directory.GetFiles(themePath, "*.dll", SearchOption.AllDirectories).Where(d => d.Contains(assemblyName)).ToList().ForEach(f => Assembly.LoadFrom(f));

                var themeRootFolders = Directory.GetDirectories(themePath, "*", SearchOption.AllDirectories)
                    .Where(d => d.Contains(Path.Combine($"{assemblyName}.ZalleviaTheme")) || d.Contains(Path.Combine($"{assemblyName}.ZalleviaTheme", "ZalleviaTheme.")));

                var versions = new Regex(@"(\d+.)(\d+.)(\d+.)(\d+)", RegexOptions.RightToLeft);
                themeVersion = versions.Match(themeRootFolders.First()).Value;
            }
            catch (Exception)
            {
                themeVersion = "2.3.0.43";
            }

            LoadThemeXaml(host, themeVersion);
        }

        public static void LoadZalleviaThemeDlls(UserControl host, Action InitializeComponent)
        {
            LoadZalleviaThemeDlls(host);
            // Snapshot taken before InitializeComponent so the theme dictionaries are appended
            // again after it runs.
            var mergedDictionaries = host.Resources.MergedDictionaries.ToList();
            InitializeComponent();
            mergedDictionaries.ForEach(t => host.Resources.MergedDictionaries.Add(t));
        }

        private static void LoadThemeXaml(UserControl host, string themeVersion)
        {
            try
            {
                var additionalResourceDict = new ResourceDictionary
                {
                    Source = new Uri($"pack://application:,,,/Zallevia.CustomControls;v{themeVersion};component/Themes/Generic.xaml",
            UriKind.RelativeOrAbsolute)
                };

                // CompleteTheme.xaml is skipped when a ThemeLoaded resource is already present;
                // Generic.xaml is added either way.
                if (!host.Resources.Contains("ThemeLoaded"))
                {
                    host.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri($"/Zallevia.Theme;v{themeVersion};component/CompleteTheme.xaml",
                                                                                            UriKind.Relative)) as ResourceDictionary);
                }

                host.Resources.MergedDictionaries.Add(additionalResourceDict);

                // Reads the non-public SystemParameters.Dpi by reflection; only at 96 DPI are
                // layout rounding and Display text formatting switched on.
                var dpi = (int)typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                if (dpi == 96)
                {
                    host.UseLayoutRounding = true;

                    host.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
