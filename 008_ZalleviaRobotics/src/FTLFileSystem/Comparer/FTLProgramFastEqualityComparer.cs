/*
 * Treats two FTL programs as equal when both are null, when they are the same instance, or when
 * their names match ignoring case; files and content are not compared.
 */
using System.Collections.Generic;

namespace Zallevia.Robotics.FTLFileSystem.Comparer
{
    public class FTLProgramFastEqualityComparer : IEqualityComparer<FTLProgram>
    {
        public bool Equals(FTLProgram prog1, FTLProgram prog2)
        {
            if (prog1 == null && prog2 == null)
            {
                return true;
            }
            if (prog1 == null | prog2 == null)
            {
                return false;
            }
            if (ReferenceEquals(prog1, prog2))
            {
                return true;
            }
            if (string.Compare(prog1.Name, prog2.Name, true) == 0)
            {
                return true; //Assume similarity for speed sake.
            }
            return false;
        }

        public int GetHashCode(FTLProgram obj)
        {
            // Hashes the lower-cased name so that names differing only in case land in the same
            // bucket.
            return obj.Name.ToLowerInvariant().GetHashCode();
        }
    }
}
