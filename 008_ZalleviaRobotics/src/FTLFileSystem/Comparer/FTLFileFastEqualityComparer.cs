/*
 * Compares FTL files by path alone, ignoring case under the invariant culture, and hashes the path
 * the same way so that equal files share a hash; size and content are never read.
 */
using System;
using System.Collections.Generic;

namespace Zallevia.Robotics.FTLFileSystem.Comparer
{
    public class FTLFileFastEqualityComparer : IEqualityComparer<FTLFile>
    {
        public bool Equals(FTLFile file1, FTLFile file2)
        {
            // Two nulls are equal; one null against a file is not.
            if (file1 == null && file2 == null)
            {
                return true;
            }
            if (file1 == null | file2 == null)
            {
                return false;
            }
            if (file1.Path.Equals(file2.Path, StringComparison.InvariantCultureIgnoreCase))
            {
                return true; //Assume similarity for speed sake.
            }
            return false;
        }

        public int GetHashCode(FTLFile fileBase)
        {
            var file = fileBase;
            return file.Path == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(file.Path);
        }
    }
}
