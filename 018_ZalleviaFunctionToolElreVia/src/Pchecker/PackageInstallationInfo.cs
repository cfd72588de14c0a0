using System;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    public class PackageInstallationInfo
    {
        public Guid Id { get; }
        public Version Version { get; }

        public PackageInstallationInfo(string id, string version) : this(new Guid(id), new Version(version))
        {
        }

        public PackageInstallationInfo(Guid id, Version version)
        {
            Id = id;
            Version = version;
        }

        public override int GetHashCode()
        {
            var hash = Id.GetHashCode();
            if (Version != null)
            {
                hash = hash ^ Version.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj)
        {
            if (obj is PackageInstallationInfo other)
            {
                return Id.Equals(other.Id) && Version.Equals(other.Version);
            }

            return false;
        }
    }
}
