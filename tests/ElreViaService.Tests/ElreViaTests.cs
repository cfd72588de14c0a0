using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LibManObject;
using Xunit;
using Zallevia.ApplicationModel.Contract;
using Zallevia.ElreVia.Contract;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.ToolData.Contract;

namespace ElreViaService.Tests
{
    public class ElreViaTests
    {
        private class Profiles : IProfileList
        {
            public string[] GetProfiles() => new[] { "Test" };
        }

        [Fact]
        public void Disabled_object_commands_go_to_JSON_and_back()
        {
            var elreVia = TestElreVia.Create();
            try
            {
                var commands = elreVia.CommandManager;
                Guid obj = Guid.NewGuid(), cmd = Guid.NewGuid();
                commands.DisableObjectCommands(obj, new[] { cmd });
                var json = new StreamReader(commands.SerializeDisabledObjectCommands()).ReadToEnd();
                commands.ClearDisabledObjectCommands();
                Assert.False(commands.IsObjectCommandDisabled(obj, cmd));

                commands.DeserializeDisabledObjectCommands(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(json)));

                Assert.True(commands.IsObjectCommandDisabled(obj, cmd));
                Assert.Contains(obj.ToString(), json);
            }
            finally
            {
                TestElreVia.Release(elreVia);
            }
        }

        [Fact]
        public void An_object_that_the_IDE_removes_takes_its_disabled_commands_along()
        {
            var elreVia = TestElreVia.Create();
            APEnvironment.Engine = new FakeEngine();
            try
            {
                Guid obj = Guid.NewGuid(), cmd = Guid.NewGuid();
                elreVia.CommandManager.DisableObjectCommands(obj, new[] { cmd });
                elreVia.State = ElreViaState.Started;
                new HostDataManager();
                var ide = new FakeProjectStructure();
                elreVia.ProjectManager.ProjectStructure.Link(ide);

                ide.Raise(PSChangeAction.Remove, new FakeNode { ObjectGuid = obj });

                Assert.False(elreVia.CommandManager.IsObjectCommandDisabled(obj, cmd));
            }
            finally
            {
                APEnvironment.Engine = null;
                TestElreVia.Release(elreVia);
            }
        }

        [Fact]
        public void Adding_a_POU_for_a_device_that_is_not_in_the_project_gives_an_error()
        {
            var elreVia = TestElreVia.Create();
            APEnvironment.Engine = new FakeEngine();
            try
            {
                var result = elreVia.ProjectManager.ProjectStructure.AddPou(Guid.NewGuid());

                Assert.True(result.HasErrors);
            }
            finally
            {
                APEnvironment.Engine = null;
                TestElreVia.Release(elreVia);
            }
        }

        [Fact]
        public async Task Once_the_IDE_has_loaded_the_project_the_suites_element_updates_reach_ElreVia()
        {
            var model = new FakeApplicationModel();
            var elreVia = TestElreVia.Create("Test", model);
            APEnvironment.Engine = new FakeEngine();
            try
            {
                elreVia.State = ElreViaState.Started;
                new ApplicationModelManager();
                ((FakeObjectManager)APEnvironment.ObjectMgr).FinishLoading();

                await model.ElementEvents.Raise(model.Application, new CtrApplicationElementEventArgs { GeneratorIds = new Guid[0] });

                Assert.True(model.Application.DataRead);
            }
            finally
            {
                APEnvironment.Engine = null;
                TestElreVia.Release(elreVia);
            }
        }

        /// <summary>The IDE's library repository and loader: each "title version" in <see cref="Referenced"/> is installed and referenced.</summary>
        [TypeGuid("{2846ad45-4ab1-4511-8fb7-fa0376c588d6}")]
        private class Libraries : IManagedLibraryManager, ILibraryLoader8
        {
            private class Library : IManagedLibrary
            {
                public string DisplayName { get; set; }
                public string Title => DisplayName.Split(' ')[0];
                public string Company => "Vendor";
                public Version Version => Version.Parse(DisplayName.Split(' ')[1]);
                public string DefaultNamespace => null;
                public string[] Dependencies => new string[0];
            }

            public static string[] Referenced = new string[0];
            public static string Loaded;
            public int RepositoryCount => 1;
            public IManagedLibrary[] GetAllLibraries(bool includeHidden) => Referenced.Select(name => new Library { DisplayName = name }).ToArray();
            public IManagedLibraryRepository GetRepository(int index) => null;
            public IManagedLibrary InstallLibrary(IManagedLibraryRepository repository, string path) => null;
            public string[] GetReferencedLibraries(int projectHandle, Guid applicationObjectGuid, string title, string company) => Referenced;
            public void ParseDisplayName(string displayName, out string title, out string version, out string company)
            {
                var library = new Library { DisplayName = displayName };
                (title, version, company) = (library.Title, library.Version.ToString(), library.Company);
            }
            public void LoadLibrary(string displayName, int projectHandle, Guid applicationObjectGuid, bool asPlaceholder = false) => Loaded = displayName;
        }

        [Fact]
        public void Of_the_versions_of_a_library_that_the_project_references_the_highest_is_loaded()
        {
            var elreVia = TestElreVia.Create();
            APEnvironment.Engine = new FakeEngine();
            try
            {
                Libraries.Referenced = new[] { "Lib 1.2.0.0", "Lib 1.5.0.0" };
                var install = typeof(ApplicationModelManager).GetNestedType("ElreviaHelperFunctions", BindingFlags.NonPublic).GetMethod("InstallAndLoadLibrary");

                install.Invoke(null, new object[] { null, "Lib", "Vendor", null, Guid.Empty });

                Assert.Equal("Lib 1.5.0.0", Libraries.Loaded);
            }
            finally
            {
                APEnvironment.Engine = null;
                TestElreVia.Release(elreVia);
            }
        }

        private class StoredDataSet : IDataSet
        {
            public string Identifier { get; set; }
            public byte[] Content { get; set; }
            public string DataType => null;
            public Guid TargetGuid => Guid.Empty;
            public DataScope DataScope => DataScope.Local;
            public IEnumerable<KeyValuePair<string, string>> Metadata => new KeyValuePair<string, string>[0];
            public Stream CreateDataStream() => Content != null ? new MemoryStream(Content) : throw new IOException("The stored data cannot be read");
            public void Dispose() { }
        }

        [Fact]
        public void A_project_whose_stored_data_cannot_be_read_fails_the_load()
        {
            var elreVia = TestElreVia.Create();
            APEnvironment.Engine = new FakeEngine();
            try
            {
                elreVia.State = ElreViaState.DVPInterfaceInitialized;

                var load = elreVia.DataService.LoadAsync(new IDataSet[]
                {
                    new StoredDataSet { Identifier = "Test.project", Content = Encoding.UTF8.GetBytes("project") },
                    new StoredDataSet { Identifier = "TypeDisplayNameOverrides.json" },
                });

                Assert.IsType<IOException>(load.Exception?.InnerException);
            }
            finally
            {
                APEnvironment.Engine = null;
                TestElreVia.Release(elreVia);
            }
        }

        [Fact]
        public void A_cancelled_profile_dialog_fails_the_component_manager_start()
        {
            var elreVia = TestElreVia.Create(null);
            ComponentManager.Singleton.ProfileList = new Profiles();
            EventHandler closeDialog = (s, e) => Application.OpenForms.OfType<SelectProfileDialog>().FirstOrDefault()?.Close();
            Application.Idle += closeDialog;
            try
            {
                // InitComponentManager runs this body through ElreVia.Invoke, which needs WPF's Dispatcher.Invoke<T> (not in Mono).
                var body = typeof(ElreVia).GetNestedTypes(BindingFlags.NonPublic)
                    .SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
                    .Single(m => m.Name.StartsWith("<InitComponentManager>") && m.ReturnType == typeof(ControlResult));
                var closure = Activator.CreateInstance(body.DeclaringType);
                body.DeclaringType.GetField("<>4__this").SetValue(closure, elreVia);

                Assert.Equal(ControlResult.Error, body.Invoke(closure, null));
                Assert.Equal(ElreViaState.Exception, elreVia.State);
            }
            finally
            {
                Application.Idle -= closeDialog;
                TestElreVia.Release(elreVia);
            }
        }

        [Fact]
        public void Workspaces_are_created_activated_and_destroyed()
        {
            var manager = new WorkspaceManager();
            Guid destroyed = Guid.Empty;
            manager.WorkspaceDestroyed += (s, id) => destroyed = id;
            var id = Guid.NewGuid();

            var workspace = manager.CreateWorkspace(id);
            manager.ActivateWorkspace(id);
            Assert.Same(workspace, manager.ActiveWorkspace);
            Assert.Same(workspace, manager.CreateWorkspace(id));

            manager.DestroyWorkspace(id);
            Assert.Null(manager.ActiveWorkspace);
            Assert.Empty(manager.Workspaces);
            Assert.Equal(id, destroyed);
        }

        [Fact]
        public void A_view_added_to_a_workspace_is_announced_as_its_active_view()
        {
            var workspace = new Workspace(Guid.NewGuid());
            var view = new CdsView(null, Guid.NewGuid(), null);
            CdsView added = null, activeWhenAdded = null;
            workspace.ViewAdded += (s, v) => { added = v; activeWhenAdded = workspace.ActiveView; };

            workspace.AddView(view);
            Assert.Same(view, added);
            Assert.Same(view, activeWhenAdded);
        }

        [Fact]
        public void Next_editor_announces_the_other_editor_as_the_active_view()
        {
            var workspace = new Workspace(Guid.NewGuid());
            var first = new CdsEditorView(new FakeEditorView(), Guid.NewGuid(), null);
            var second = new CdsEditorView(new FakeEditorView(), Guid.NewGuid(), null);
            workspace.AddView(first);
            workspace.AddView(second);
            CdsView activated = null;
            workspace.ActiveViewChanged += (s, v) => activated = v;

            workspace.NextEditor();
            Assert.Same(first, activated);
        }

        [Fact]
        public void Progress_reports_each_step_until_all_jobs_are_done()
        {
            var reported = new System.Collections.Generic.List<string>();
            var service = new ProgressService(text => { reported.Add(text); return System.Threading.Tasks.Task.CompletedTask; });

            using (var progress = service.AddProgress("Scan"))
            {
                progress.ReportAction("Connecting", 50);
                Assert.False(service.AllFinished);
            }

            Assert.True(service.AllFinished);
            Assert.Equal(new[] { "Scan", "Scan: Connecting (50%)" }, reported);
            Assert.Equal("Scan: Connecting (50%)", service.LastMessage);
        }
    }
}
