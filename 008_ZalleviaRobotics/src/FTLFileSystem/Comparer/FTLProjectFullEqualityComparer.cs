/*
 * Compares FTL projects in depth, following the same steps as the fast project comparer but with
 * the full comparers. The project-variables files must agree in size, path and content, and every
 * program must match by name and by its code and variables files. The cheap path and program-count
 * checks run before any stream is read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zallevia.Robotics.FTLFileSystem.Comparer
{
    public class FTLProjectFullEqualityComparer : IEqualityComparer<FTLProject>
    {
        private readonly FTLFileFullEqualityComparer    _fileFullComparer;
        private readonly FTLProgramFullEqualityComparer _ftlProgramFullComparer;

        public FTLProjectFullEqualityComparer()
        {
            _fileFullComparer = new FTLFileFullEqualityComparer();
            _ftlProgramFullComparer = new FTLProgramFullEqualityComparer();
        }

        public bool Equals(FTLProject dir1, FTLProject dir2)
        {
            if (dir1 == null && dir2 == null)
            {
                return true;
            }
            if (dir1 == null | dir2 == null)
            {
                return false;
            }
            if (ReferenceEquals(dir1, dir2))
            {
                return true;
            }
            if (!dir1.Path.Equals(dir2.Path, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            if (dir1.FTLPrograms.Count != dir2.FTLPrograms.Count)
            {
                return false;
            }
            if (!_fileFullComparer.Equals(dir1.FTLProjectVariables, dir2.FTLProjectVariables))
            {
                return false;
            }
            // Programs are matched by the full program comparer; with two programs on each side,
            // where one pair differs only in code content, the intersection holds one program and
            // the projects count as different.
            if (dir1.FTLPrograms.Intersect(dir2.FTLPrograms, _ftlProgramFullComparer).ToList().Count != dir1.FTLPrograms.Count)
            {
                return false;
            }
            return true;
        }

        public int GetHashCode(FTLProject dir)
        {
            return dir.Path != null ? System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(dir.Path) : 0;
        }
    }
}
