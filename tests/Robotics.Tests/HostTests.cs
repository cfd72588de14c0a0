using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Utilities;
using Robotics.Example;
using Xunit;
using Zallevia.Robotics;
using Zallevia.Robotics.FTLFileSystem;
using Zallevia.Robotics.FTLProgram;
using Zallevia.Robotics.FTLSync;
using Zallevia.Robotics.FTLSync.Model;
using Zallevia.Robotics.FTLSync.Services;
using Zallevia.Robotics.FTLValidation;
using Zallevia.Robotics.Robot;
using Zallevia.Robotics.Robot.ConfigurationTabs.BaseTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab;
using Zallevia.Robotics.Robot.CustomizedCommands;
using Zallevia.Robotics.Robot.FtlGvl;
using Zallevia.Robotics.Robot.RobotObject;
using Zallevia.Robotics.Robot.RobotObjectHandle;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Robotics.Tests
{
    /// <summary>The plug-in's objects in the example's IDE: an application with a robot container, a robot, an FTL project and a program.</summary>
    public class HostTests
    {
        private static readonly Guid Application = Ide.AddApplication("Application");
        private static readonly Guid Container;
        private static readonly Guid Handle;
        private static readonly Guid Program;

        static HostTests()
        {
            Ide.Project.ActiveApplication = Application;
            Container = Ide.AddObject(new Guid("{76D309EA-A4A6-4434-B9DF-301CC415FC48}"), Application, "Zallevia Robotics");
            Handle = Ide.AddObject(new Guid("{52CA105B-32F9-4971-9ACC-3EF162F00CBC}"), Container, "Robot1");
            var project = Ide.AddObject(new Guid("{796DAFDE-A5CF-49C9-BB85-7E95D5FC1644}"), Ide.Find("FTLProjects"), "Project1");
            Program = Ide.AddObject(new Guid("{E7C6D6B1-DA14-4981-A8B9-B802750A5F56}"), project, "Main");
        }

        private static Guid Child(Guid parent, string name) => Ide.Children(parent).Single(c => c.Name == name).ObjectGuid;

        [Fact]
        public void RobotContainerReferencesTheLibraryAndHoldsTheFtlGvl()
        {
            Assert.Contains("Zallevia_Robotics_3, 3.5.0.0 (Zallevia)", Ide.LoadedLibraries);
            var gvl = Ide.Get<FTLGlobalVarList>(Child(Container, "FTLGvl"));
            Assert.Equal("{attribute 'qualified_only'}\nVAR_GLOBAL\nEND_VAR", gvl.Interface.TextDocument.Text.Replace("\r", ""));
        }

        [Fact]
        public void RobotHandleCreatesTheRobotWithItsTasksAndProgram()
        {
            var robot = Ide.Get<RobotObject>(Ide.Get<RobotObjectHandle>(Handle).LinkedRobotObjectGuid);
            var tasks = Ide.Get<ITaskConfigObject>(Child(Application, "Task Configuration")).Tasks.ToDictionary(t => t.Name);
            var program = Ide.Get<PouObject>(Child(Application, "Robot1_PRG"));

            Assert.Equal("Robot1", robot.MetaObject.Name);
            Assert.Equal("SoftMotion_PlanningTask", robot.Tasks.PlanningTaskName);
            Assert.Equal(new[] { "MainTask", "ScriptTask", "SoftMotion_PlanningTask" }, tasks.Keys.OrderBy(k => k));
            Assert.True(tasks["MainTask"].POUs.Contains("PLC_PRG"));
            Assert.True(tasks["ScriptTask"].POUs.Contains("Zallevia_Robotics_3.FR_SCRIPT_PRG"));
            Assert.Contains("Robot := Robot1", ((StImplementation)program.Implementation).TextDocument.Text);
        }

        [Fact]
        public void NewMainTaskCallsTheRobotProgram()
        {
            var tasks = Ide.Get<ITaskConfigObject>(Child(Application, "Task Configuration")).Tasks.ToDictionary(t => t.Name);

            Assert.True(tasks["MainTask"].POUs.Contains("Robot1_PRG"));
        }

        [Fact]
        public void NewRobotPutsItsGvlWhenTheProjectHasLoaded()
        {
            var robot = Ide.Get<RobotObject>(Ide.Get<RobotObjectHandle>(Handle).LinkedRobotObjectGuid);

            typeof(Main).GetMethod("OnProjectLoadFinished", BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null).Invoke(null, null);

            Assert.Contains("Robot1 : FR_Robot", Ide.LanguageModels[robot]);
        }

        [Fact]
        public void TooLongNamesAreRefused()
        {
            var name = new string('a', 33);

            Assert.False(Ide.Get<RobotObjectHandle>(Handle).CheckName(name));
            Assert.False(Ide.Get<FTLProgramObject>(Program).CheckName(name));
        }

        [Fact]
        public void CopyCutAndPasteAreBlockedWhileARobotIsSelected()
        {
            var original = new FTLValidationCommand();
            Ide.Project.SelectedSVNodes = new[] { new SvNode { ObjectGuid = Handle } };
            Assert.False(new CustomizedCopyCommand().GetEnabled(original));

            Ide.Project.SelectedSVNodes = new[] { new SvNode { ObjectGuid = Program } };
            Assert.True(new CustomizedPasteCommand().GetEnabled(original));
        }

        [Fact]
        public async Task ValidatesFtlObjectsAndRefusesOthers()
        {
            var validator = new FTLValidator();

            Assert.True((await validator.ValidateAsync(Ide.Get<FTLProgramObject>(Program))).IsValid);
            var result = await validator.ValidateAsync(Ide.Objects[Container].Object);
            Assert.False(result.IsValid);
            Assert.StartsWith("Failed to validate object type", result.ErrorMessage);
            // The refusal reaches the compile as a warning of the validator's language model.
            Assert.Contains("{warning 'FTL Validation: Failed to validate object type", validator.GetLanguageModel());
        }

        [Fact]
        public void SettingsWriteTheirGvlCodeInvariantly()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("\tMCSOffset := (X := 12.5, Y := 0, Z := 0, A := 0, B := 0, C := 0)", new BaseSettings { TranslateX = 12.5 }.ToGVLCode());
                Assert.Contains("lrReducedCartesianSpeed:= 50\n\t),\tOrientationMode := SM3_Robotics.SMC_ORIENTATION_MODE.Axis", new LimitSettings().ToGVLCode());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RobotPutsItsRobotGvlIntoTheLanguageModel()
        {
            var robot = Ide.Get<RobotObject>(Ide.Get<RobotObjectHandle>(Handle).LinkedRobotObjectGuid);

            var gvl = robot.GetLanguageModel();

            Assert.Contains("Robot1 : FR_Robot := (\n\tAxisGroup := AxisGroupGVL_agRobot1_AxisGroup.Robot1_AxisGroup,", gvl);
            Assert.Contains("SystemVariables := ADR(FTLGvl_VarInfo_GVL.Variables)", gvl);
        }

        [Fact]
        public void FtlGvlDescribesItsValidVariables()
        {
            var gvl = Ide.Get<FTLGlobalVarList>(Child(Container, "FTLGvl"));
            gvl.Interface.TextDocument.Text = "VAR_GLOBAL\n\tp1 : CARTPOS;\n\td : LREAL;\nEND_VAR";

            var varInfo = gvl.GetLanguageModel();

            Assert.Contains("VariablesCount : UDINT := 1;", varInfo);
            Assert.Contains("vip1 : __SYSTEM.VAR_INFO := __VARINFO(FTLGvl.p1);", varInfo);
            Assert.DoesNotContain("vid", varInfo);
        }

        [Fact]
        public void TheEditorSelectsAtTheLineAndColumnOfAPosition()
        {
            var program = Ide.AddObject(new Guid("{E7C6D6B1-DA14-4981-A8B9-B802750A5F56}"), Ide.Find("Project1"), "Selected");
            Ide.Get<FTLProgramObject>(program).Variables = "a : DINT;\nb : BOOL;";
            var editor = (FTLProgramEditor)new FTLProgramEditorFactory().Create();
            editor.SetObject(Ide.Project.Handle, program);
            editor.Reload();

            editor.Select(PositionHelper.CombinePosition(1, 4), 4);

            Assert.Equal(14, ((RangeSelection)((SynEdControl)editor.Panes[0]).Selection[0]).Start);
        }

        private class Sequence : ISequenceStatement
        {
            public IStatement[] Statements { get; set; }
            public void AcceptVisitor(IExprVisitor2 visitor) => visitor.visit(this);
        }

        private class Variable : IExpressionStatement, IVariableExpression
        {
            public IExpression Expression => this;
            void IStatement.AcceptVisitor(IExprVisitor2 visitor) => visitor.visit((IExpressionStatement)this);
            void IExpression.AcceptVisitor(IExprVisitor2 visitor) => visitor.visit((IVariableExpression)this);
        }

        [Fact]
        public void DeclarationsBesideAStatementAreRead()
        {
            var visitor = new RobotVariableDeclarationVisitor();

            visitor.visit(new Sequence { Statements = new IStatement[] { new Variable(), new DeclarationParser("p1 : CARTPOS;") } });

            Assert.Equal(new[] { "p1" }, visitor.ValidVariableNames);
        }

        [Fact]
        public async Task SyncWritesThePlcProjectsIntoTheProject()
        {
            var local = new FTLSyncFileRepository();
            local.SetProject(Ide.Project.Handle);
            var plcProject = new FTLProject("$PlcLogic$/Robot1/ftl/Plc.tt", "Robot1");
            var move = new FTLProgram { Name = plcProject.Path + "/Move", ParentDirectory = plcProject };
            move.CodeFile = SyncTests.File(plcProject, "Move.tip", "Lin(p1)");
            plcProject.AddProgram(move);

            var items = FTLSyncCompareItemCreationHelper.CreateCompareItems(await local.GatherFtlSyncDataAsync(true), new[] { plcProject }, CompareMode.Full);
            var plc = (FTLProjectCompareItem)items.Single(i => i.RemoteDisplayName == "Plc");
            plc.SelectedAction = SyncAction.ToLocal;
            var service = new FTLSyncService();
            Assert.True(await service.WriteFTLProjectAsync(Ide.Project.Handle, plc.RemoteProject, false));
            Assert.True(await service.WriteFTLProgramAsync(Ide.Project.Handle, plc.ProgramCompareItems.Single().RemoteProgram));

            Assert.Equal(ComparisonState.LocalOnly, items.Single(i => i.LocalDisplayName == "Project1").ComparisonState);
            Assert.Equal(SyncAction.ToLocal, plc.ProgramCompareItems.Single().SelectedAction);
            Assert.Equal("Lin(p1)", Ide.Get<FTLProgramObject>(Ide.Find("Move")).Statements);
        }
    }
}
