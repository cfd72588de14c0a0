using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    /// <summary>
    /// Loader of installed packages from ELREVIA local DB file
    /// Local db file path should be checked before
    /// </summary>
    public class DbPackageRepo : IPackageRepo
    {
        private const string SelectStatement = @"SELECT cached_id, cached_version FROM PACKAGE_INSTALLATIONS";

        private readonly IDbRepository _dbRepository;

        /// <summary>
        /// Initialize a new instance of the class <see cref="DbPackageRepo"/>
        /// </summary>
        /// <param name="repository"><see cref="IDbRepository"/> object instance</param> 
        public DbPackageRepo(IDbRepository repository)
        {
            _dbRepository = repository ?? throw new ArgumentNullException(nameof(repository), "DB repository couldn't be null.");
        }

        /// <summary>
        /// Allows reading the list of installed <see cref="PackageInstallationInfo"/>
        /// </summary>
        /// <returns>Always new copy of collection of package installation infos</returns>
        public IEnumerable<PackageInstallationInfo> LoadInstalledPackages()
        {
            return _dbRepository
                .ExecuteReadStatement(SelectStatement)
                .Select(Map)
                .Where(installInfo => installInfo != null)
                .ToList();
        }

        private static PackageInstallationInfo Map(NameValueCollection tuple)
        {
            try
            {
                var id = Guid.Parse(tuple.Get("cached_id"));
                var version = Version.Parse(tuple.Get("cached_version"));

                return new PackageInstallationInfo(id, version);
            }
            catch
            {
                return null;
            }
        }
    }
}
