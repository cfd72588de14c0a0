using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;
using Zallevia.FunctionTool.ElreVia.Pchecker;

namespace SuiteTool.Tests
{
    public class PackageCheckerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "SuiteTool.Tests", Guid.NewGuid().ToString("N"));

        private static readonly Version Sp18 = new Version(3, 5, 18, 0);

        private static readonly (string Name, string Id, string Version)[] RequiredPackages =
        {
            ("ELREVIA Scripting", "BD131967-3A89-4E22-A845-79B0BE0A3CE1", "4.0.0.0"),
            ("ELREVIA Trace", "4E530EC4-2E4E-4639-B965-5B6267572C9B", "4.0.0.0"),
            ("ELREVIA Recipes", "A3B3E93F-7E07-435A-AB1D-9F4F8D472E57", "4.1.0.0"),
            ("ELREVIA Visualization Support", "871B622C-B4BD-4AE3-B33C-D8F18AA656D7", "4.1.1.0"),
            ("ELREVIA Communication", "FE851B02-F348-4B9C-BA56-79F30FC3AF71", "4.2.0.0"),
            ("ELREVIA Visualization", "3328F7BD-A81C-4F41-8EE9-4D5A588A4882", "4.2.0.0"),
            ("ELREVIA RISC Front End", "4C62D173-C9E2-4D58-B633-6521B5A9EAAB", "4.0.0.0"),
            ("ELREVIA Code Generator ARM", "A80F6C84-DE9C-4A0D-B60A-C1D5BE61DCA5", "4.0.2.0"),
            ("ELREVIA EtherCAT", "FF2121BC-BE05-4EED-8485-04F308AC918D", "4.4.0.0"),
        };

        /// <summary>
        ///   An ELREVIA installation folder whose package database holds the given packages. The checker names the
        ///   database by the Windows sub path ELREVIA\PackageDB\PackageDb: on Mono it takes MONO_IOMAP=all, as the README's run sets.
        /// </summary>
        private string NewInstallation(IEnumerable<(string Id, string Version)> packages)
        {
            var database = Path.Combine(Directory.CreateDirectory(Path.Combine(_folder, "ELREVIA", "PackageDB")).FullName, "PackageDb");
            using (var connection = new SQLiteConnection($"Data Source={database}"))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE PACKAGE_INSTALLATIONS (cached_id TEXT, cached_version TEXT)", connection).ExecuteNonQuery();
                foreach (var (id, version) in packages)
                {
                    var insert = new SQLiteCommand("INSERT INTO PACKAGE_INSTALLATIONS VALUES (@id, @version)", connection);
                    insert.Parameters.AddWithValue("@id", id);
                    insert.Parameters.AddWithValue("@version", version);
                    insert.ExecuteNonQuery();
                }
            }

            return _folder;
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        private static (bool Passed, List<string> Missing) Check(Version version, params object[] args)
        {
            using (var checker = PackageCheckerFactory.CreateInstance(version, args))
            {
                var passed = checker.Check(out var missing);
                return (passed, missing);
            }
        }

        [Fact]
        public void PassesWhenAllRequiredSystemPackagesAreInstalled()
        {
            var folder = NewInstallation(RequiredPackages.Select(p => (p.Id, p.Version)));

            var (passed, missing) = Check(Sp18, folder);

            Assert.True(passed);
            Assert.Empty(missing);
        }

        [Fact]
        public void ReportsAMissingAndATooOldSystemPackage()
        {
            var folder = NewInstallation(RequiredPackages.Skip(2).Select(p => (p.Id, p.Version))
                .Concat(new[] { (RequiredPackages[1].Id, "3.9.0.0") }));

            var (passed, missing) = Check(Sp18, folder);

            Assert.False(passed);
            Assert.Equal(new[] { "ELREVIA Scripting [4.0.0.0]", "ELREVIA Trace [4.0.0.0]" }, missing);
        }

        [Fact]
        public void AnElreviaOlderThanSp18PassesWithoutCheck()
        {
            var (passed, missing) = Check(new Version(3, 5, 16, 0), Path.GetTempPath());

            Assert.True(passed);
            Assert.Empty(missing);
        }

        [Fact]
        public void ReportsThePlugInPackagesOfTheToolsThatAreNotInstalledInTheirVersion()
        {
            // The plug-in packages are <tool>\ELREVIA\*.package with a .package.ini, in the folders beside the tool's own.
            var assemblyFolder = Path.GetDirectoryName(typeof(PackageCheckerFactory).Assembly.Location);
            var toolFolder = Path.Combine(Path.GetDirectoryName(assemblyFolder), "TestTool" + Guid.NewGuid().ToString("N"));
            var packageFolder = Directory.CreateDirectory(Path.Combine(toolFolder, "ELREVIA")).FullName;
            try
            {
                void AddPackage(string fileName, string id, string version)
                {
                    File.WriteAllText(Path.Combine(packageFolder, fileName), "");
                    File.WriteAllText(Path.Combine(packageFolder, fileName + ".ini"), $"[package]\nid={id}\nversion={version}\n");
                }

                AddPackage("Installed.package", "11111111-0000-0000-0000-000000000001", "1.2.0.0");
                AddPackage("Outdated.package", "11111111-0000-0000-0000-000000000002", "2.0.0.0");
                AddPackage("Robotics 1.4.0.package", "11111111-0000-0000-0000-000000000003", "1.4.0.0");
                File.WriteAllText(Path.Combine(packageFolder, "NoIni.package"), "");
                var folder = NewInstallation(new[]
                {
                    ("11111111-0000-0000-0000-000000000001", "1.3.0.0"),
                    ("11111111-0000-0000-0000-000000000002", "1.9.0.0"),
                });

                var (passed, missing) = Check(Sp18, folder, "plug-ins");

                Assert.False(passed);
                Assert.Equal(new[] { "Outdated [2.0.0.0]", "Robotics 1.4.0" }, missing.OrderBy(m => m));
            }
            finally
            {
                Directory.Delete(toolFolder, true);
            }
        }
    }
}
