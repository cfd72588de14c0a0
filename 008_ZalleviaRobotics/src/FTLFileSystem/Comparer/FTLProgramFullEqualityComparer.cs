/*
 * Compares FTL programs in depth. Names must match ignoring case, and then the code files and the
 * variables files must each match under the full file comparer, which checks size, path and stream
 * content. A file that is empty on the first program and absent on the second counts as a match.
 */
using System.Collections.Generic;
using Zallevia.Robotics.FTLFileSystem;

namespace Zallevia.Robotics.FTLFileSystem.Comparer
{
    public class FTLProgramFullEqualityComparer : IEqualityComparer<FTLProgram>
    {
        private readonly FTLFileFullEqualityComparer _fileFullComparer;

        public FTLProgramFullEqualityComparer()
        {
            _fileFullComparer = new FTLFileFullEqualityComparer();
        }

        public bool Equals(FTLProgram prog1, FTLProgram prog2)
        {
            if (prog1 == null && prog2 == null)
            {
                //Be aware when an field is null we should assume an match has to be made (File might not exist or not be downloaded)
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

            if (prog1.Name.ToLowerInvariant() != prog2.Name.ToLowerInvariant())
            {
                return false;
            }

            // Argument order matters here: prog1 with a CodeFile of Size 0 and prog2 with a null
            // CodeFile gives true, while the swapped arguments go to the file comparer, which
            // rejects a single null.
            bool codeFilesEmptyOrNotDownloaded = (prog1.CodeFile?.Size == 0) && prog2.CodeFile == null;
            bool variablesFilesEmptyOrNotDownloaded = (prog1.VariablesFile?.Size == 0) && prog2.VariablesFile == null;

            if ((codeFilesEmptyOrNotDownloaded || _fileFullComparer.Equals(prog1.CodeFile, prog2.CodeFile)) &&
                (variablesFilesEmptyOrNotDownloaded || _fileFullComparer.Equals(prog1.VariablesFile, prog2.VariablesFile)))
            {
                return true;
            }

            return false;
        }

        public int GetHashCode(FTLProgram prog)
        {
            return prog.Name != null ? prog.Name.ToLowerInvariant().GetHashCode() : 0;
        }
    }
}
