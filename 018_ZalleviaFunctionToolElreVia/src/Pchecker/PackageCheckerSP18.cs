using System;
using System.Collections.Generic;
using System.Linq;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    public class PackageCheckerSP18 : PackageCheckerBase
    {
        private static readonly (string Name, Guid Guid, Version Version)[] RequiredPackages =
        {
            ("ELREVIA Scripting", new Guid("{BD131967-3A89-4E22-A845-79B0BE0A3CE1}"), new Version("4.0.0.0")),
            ("ELREVIA Trace", new Guid("{4E530EC4-2E4E-4639-B965-5B6267572C9B}"), new Version("4.0.0.0")),
            ("ELREVIA Recipes", new Guid("{A3B3E93F-7E07-435A-AB1D-9F4F8D472E57}"), new Version("4.1.0.0")),
            ("ELREVIA Visualization Support", new Guid("{871B622C-B4BD-4AE3-B33C-D8F18AA656D7}"), new Version("4.1.1.0")),
            ("ELREVIA Communication", new Guid("{FE851B02-F348-4B9C-BA56-79F30FC3AF71}"), new Version("4.2.0.0")),
            ("ELREVIA Visualization", new Guid("{3328F7BD-A81C-4F41-8EE9-4D5A588A4882}"), new Version("4.2.0.0")),
            ("ELREVIA RISC Front End", new Guid("{4C62D173-C9E2-4D58-B633-6521B5A9EAAB}"), new Version("4.0.0.0")),
            ("ELREVIA Code Generator ARM", new Guid("{A80F6C84-DE9C-4A0D-B60A-C1D5BE61DCA5}"), new Version("4.0.2.0")),
            ("ELREVIA EtherCAT", new Guid("{FF2121BC-BE05-4EED-8485-04F308AC918D}"), new Version("4.4.0.0")),
        };


        public PackageCheckerSP18(params object[] args) : base(args)
        {
        }

        protected override bool InnerCheck(PackageInstallationInfo[] installedPackages, out List<string> missingPackages)
        {
            missingPackages = RequiredPackages
                .Where(p => !installedPackages.Any(i => i.Id == p.Guid && i.Version >= p.Version))
                .Select(p => $"{p.Name} [{p.Version}]")
                .ToList();

            return missingPackages.Count == 0;
        }

    }
}
