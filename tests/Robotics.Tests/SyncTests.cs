using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Zallevia.Robotics;
using Zallevia.Robotics.FTLFileSystem;
using Zallevia.Robotics.FTLSync;
using Zallevia.Robotics.FTLSync.Model;
using Zallevia.Robotics.FTLSync.Services;

namespace Robotics.Tests
{
    public class SyncTests
    {
        internal static FTLProject Project(string name, params (string Program, string Code)[] programs)
        {
            var project = new FTLProject($"$PlcLogic$/R/ftl/{name}.tt", "R");
            foreach (var (program, code) in programs)
            {
                var ftlProgram = new FTLProgram { Name = project.Path + "/" + program, ParentDirectory = project };
                ftlProgram.CodeFile = File(project, program + ".tip", code);
                project.AddProgram(ftlProgram);
            }
            return project;
        }

        internal static FTLFile File(FTLProject project, string name, string text)
        {
            return new FTLFile(project.Path + "/" + name) { ParentDirectory = project, Content = Stream(text), IsContentDataInitialized = true };
        }

        private static Stream Stream(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        [Fact]
        public void ComparesProjectsAndProgramsOfBothSides()
        {
            var local = new[] { Project("P", ("A", "Lin(p1)"), ("B", "Lin(p2)"), ("C", "")) };
            var remote = new[] { Project("P", ("A", "Lin(p1)"), ("B", "Lin(p3)")), Project("Q") };

            var items = FTLSyncCompareItemCreationHelper.CreateCompareItems(local, remote, CompareMode.Full);

            var states = items.ToDictionary(i => i.LocalDisplayName + "|" + i.RemoteDisplayName, i => i.ComparisonState);
            Assert.Equal(ComparisonState.Unequal, states["P|P"]);
            Assert.Equal(ComparisonState.Equal, states["A|A"]);
            Assert.Equal(ComparisonState.Unequal, states["B|B"]);
            Assert.Equal(ComparisonState.LocalOnly, states["C|"]);
            Assert.Equal(ComparisonState.TargetOnly, states["|Q"]);
        }

        [Fact]
        public void AnItemThatBecomesEqualDropsItsAction()
        {
            var local = Project("P", ("A", "Lin(p1)"));
            var remote = Project("P", ("A", "Lin(p2)"));
            var item = new FTLProgramCompareItem(local.FTLPrograms[0], remote.FTLPrograms[0], CompareMode.Full) { SelectedAction = SyncAction.ToTarget };

            remote.FTLPrograms[0].CodeFile.Content = Stream("Lin(p1)");

            Assert.Equal(ComparisonState.Equal, item.ComparisonState);
            Assert.Equal(SyncAction.None, item.SelectedAction);
        }

        [Fact]
        public void ProgramsAreComparedOnceTheirContentIsLoaded()
        {
            var local = new FTLProgram { Name = "P.tt/A", CodeFile = new FTLFile("P.tt/A.tip") };
            var remote = new FTLProgram { Name = "P.tt/A", CodeFile = new FTLFile("P.tt/A.tip") };
            var item = new FTLProgramCompareItem(local, remote, CompareMode.Full);

            remote.CodeFile.Content = Stream("Lin(p2)");
            remote.CodeFile.IsContentDataInitialized = true;

            Assert.Equal(ComparisonState.Unequal, item.ComparisonState);
        }

        [Fact]
        public void AHandlerMayUnsubscribeWhileNotified()
        {
            var programs = new AdvancedObservableCollection<FTLProgram>();
            var received = 0;
            NotifyCollectionChangedEventHandler once = null;
            once = (s, e) => programs.CollectionChanged -= once;
            programs.CollectionChanged += once;
            programs.CollectionChanged += (s, e) => received++;

            programs.Add(new[] { new FTLProgram(), new FTLProgram() });

            Assert.Equal(1, received);
        }

        [Fact]
        public void RemovingTheOnlyLoadedProgramLeavesTheProjectUnloaded()
        {
            var project = Project("P", ("A", "Lin(p1)"));

            project.RemoveProgram(project.FTLPrograms[0]);

            Assert.False(project.IsContentDataInitialized);
        }

        [Fact]
        public void AFileMayLoseItsContent()
        {
            var file = new FTLFile("$PlcLogic$/R/ftl/P.tt/_globalvars.tid") { Content = Stream("a : DINT;") };

            file.Content = null;

            Assert.Equal(0ul, file.Size);
        }

        private class PlcDirectory : FTLRemoteSyncFileRepository
        {
            internal Task Listed = Task.FromResult(0);

            internal override async Task<IEnumerable<string>> GetFtlFullFileNamesAsync(string ftlProjectDirectoryName)
            {
                await Listed;
                return new[] { "FastMove.tip", "FastMove.tid", "Move.tip", "Move.tid" }.Select(f => ftlProjectDirectoryName + "/" + f);
            }
        }

        [Fact]
        public async Task PairsProgramFilesByTheirWholeName()
        {
            var project = await new PlcDirectory().LoadFtlProjectContentAsync("$PlcLogic$/R/ftl/P.tt", "R", false);

            Assert.Equal(new[] { "$PlcLogic$/R/ftl/P.tt/FastMove", "$PlcLogic$/R/ftl/P.tt/Move" }, project.FTLPrograms.Select(p => p.Name).OrderBy(n => n));
        }

        [Fact]
        public async Task ACancelledReadOfThePlcIsReportedAsCancelled()
        {
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => new PlcDirectory().GatherFtlSyncDataAsync(false, new CancellationToken(true)));
        }

        [Fact]
        public async Task AProgramUpdateWaitsWhileAProjectIsRead()
        {
            var directory = new PlcDirectory();
            var project = await directory.LoadFtlProjectContentAsync("$PlcLogic$/R/ftl/P.tt", "R", false);
            var listed = new TaskCompletionSource<bool>();
            directory.Listed = listed.Task;

            var projectUpdate = directory.UpdateFtlProjectContentAsync(project.Id);
            var programUpdate = directory.UpdateFtlProgramContentAsync(Guid.NewGuid());
            await Task.Delay(200);

            Assert.False(programUpdate.IsCompleted);
            listed.SetResult(true);
            await projectUpdate;
            Assert.False(await programUpdate);
        }
    }
}
