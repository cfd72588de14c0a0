// Does the IDE's part for the robotics plug-in (008): a PLC application, then what a user adds through the plug-in's
// factories (robot container with its FTL GVL, robot, FTL project, FTL program), the FTL program editor opened on the
// program and the FTL validation command run on it.
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;
using Zallevia.Robotics.FTLProgram;
using Zallevia.Robotics.FTLValidation;

namespace Robotics.Example
{
    internal static class Program
    {
        private const string RobotContainerFactory = "{76D309EA-A4A6-4434-B9DF-301CC415FC48}";
        private const string RobotHandleFactory = "{52CA105B-32F9-4971-9ACC-3EF162F00CBC}";
        private const string FtlProjectFactory = "{796DAFDE-A5CF-49C9-BB85-7E95D5FC1644}";
        private const string FtlProgramFactory = "{E7C6D6B1-DA14-4981-A8B9-B802750A5F56}";

        [STAThread]
        private static int Main()
        {
            var application = Ide.AddApplication("Application");
            Ide.Project.ActiveApplication = application;

            var container = Ide.AddObject(new Guid(RobotContainerFactory), application, "Zallevia Robotics");
            var robot = Ide.AddObject(new Guid(RobotHandleFactory), container, "Robot1");
            var project = Ide.AddObject(new Guid(FtlProjectFactory), Ide.Find("FTLProjects"), "Project1");
            var program = Ide.AddObject(new Guid(FtlProgramFactory), project, "Main");
            var ftlProgram = Ide.Get<FTLProgramObject>(program);
            ftlProgram.Variables = "p1 : CARTPOS;\ncount : DINT;";
            ftlProgram.Statements = "Lin(p1)\nWaitTime(500)\ncount := count + 1";

            Console.Write(Ide.Tree(application));
            Console.WriteLine("Libraries: " + string.Join(", ", Ide.LoadedLibraries));

            IEditorView editor = new FTLProgramEditorFactory().Create();
            editor.Editor.SetObject(Ide.Project.Handle, program);
            editor.Editor.Reload();
            using (var form = new Form { Text = editor.Caption })
            {
                form.Controls.Add(editor.Control);
                editor.Control.Dock = DockStyle.Fill;
                form.Show();
                Application.DoEvents();
                Console.WriteLine("Editor '" + editor.Caption + "': " + editor.Panes.Length + " panes, code:\n" + editor.Panes[1].Text);
            }

            Ide.Project.SelectedSVNodes = new[] { new SvNode { ObjectGuid = program } };
            new FTLValidationCommand().ExecuteBatch(new[] { "" });
            Console.WriteLine("Validated " + Ide.Objects[program].Name + "; messages: " + string.Join("; ", Ide.Messages));
            return 0;
        }
    }
}
