using _3S.ElreVia.Core;
using Zallevia.Robotics.FTLFileSystem;

namespace Zallevia.Robotics.FTLFileSystem
{
    public partial class FTLProject
    {
        /// <summary>
        /// A project directory (path ends with .tt) of the robot with the given name.
        /// </summary>
        public FTLProject(string path, string associatedRobotName) : base(path)
        {
            AssociatedRobotName = associatedRobotName;
            IsDirectory = true;
            _ftlPrograms = new AdvancedObservableCollection<FTLProgram>();
            _ftlPrograms.CollectionChanged += FtlProgramsOnCollectionChanged;
        }
    }
}
