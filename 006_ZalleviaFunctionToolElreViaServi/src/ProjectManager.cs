using System;
using System.IO;
using System.Reflection;
using _3S.ElreVia.Core;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Opens, creates, saves and closes the IDE project in the file that the <see cref="DataService"/> keeps,
    /// and links the <see cref="ProjectStructure"/> to the open project.
    /// </summary>
    internal class ProjectManager : BaseObject, ICdsProjectManager
    {
        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DataService _dataService;

        public ProjectManager(DataService dataService)
        {
            _dataService = dataService;
            ProjectStructure = new ProjectStructure(this);
        }

        public ProjectStructure ProjectStructure { get; }

        ICdsProjectStructure ICdsProjectManager.ProjectStructure => ProjectStructure;

        public IProject PrimaryProject => APEnvironment.Engine?.Projects.PrimaryProject;

        public int ProjectHandle => PrimaryProject?.Handle ?? -1;

        public bool IsProjectOpen => PrimaryProject != null;

        /// <summary>Set when the user cancelled the last opening (e.g. the password prompt).</summary>
        public bool IsProjectOpenCanceledByUser { get; set; }

        /// <summary>Set (by whoever answers the IDE's password prompt) when the project being opened is encrypted.</summary>
        public bool IsProjectEncrypted { get; set; }

        public void OpenProject()
        {
            var path = _dataService.GetProjectPath();
            _logger.Info(() => $"OpenProject('{path}')");
            IsProjectEncrypted = false;
            try
            {
                LinkProject(APEnvironment.Engine.Projects.OpenProject(path));
            }
            catch (OperationCanceledException)
            {
                IsProjectOpenCanceledByUser = true;
            }
            catch (Exception ex)
            {
                _logger.Error(() => $"Opening project '{path}' failed: {ex.Message}");
            }
        }

        /// <summary>Creates the project from the empty project template when there is one, else a new empty project.</summary>
        public void CreateProject()
        {
            var path = _dataService.GetProjectPath();
            var templatePath = ElreVia.Singleton.EmptyProjectTemplatePath;
            _logger.Info(() => $"CreateProject('{path}')");
            if (!string.IsNullOrEmpty(templatePath) && File.Exists(templatePath))
            {
                File.Copy(templatePath, path, true);
                LinkProject(APEnvironment.Engine.Projects.OpenProject(path));
            }
            else
            {
                LinkProject(APEnvironment.Engine.Projects.CreateProject(path));
            }
        }

        /// <summary>Saves the open project; under the project path of the new name when the name changed.</summary>
        public void SaveProject(string oldName, string newName)
        {
            var project = PrimaryProject;
            if (project == null)
            {
                return;
            }

            if (oldName == newName)
            {
                project.Save();
            }
            else
            {
                project.SaveAs(_dataService.GetProjectPath());
            }
        }

        public void CloseProject()
        {
            var project = PrimaryProject;
            if (project == null)
            {
                return;
            }

            ProjectStructure.Link(null);
            APEnvironment.Engine.Projects.CloseProject(project);
        }

        private void LinkProject(IProject project)
        {
            if (project != null)
            {
                ProjectStructure.Link(APEnvironment.ObjectMgr.GetProjectStructure(project.Handle));
            }
        }
    }
}
