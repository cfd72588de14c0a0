/*
 * Finds an installed managed library by title and company, optionally at an exact version, and
 * loads it into an application of the current project. Any failure is reported through a
 * ResultVoid.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using _3S.ElreVia.LibManObject;
using Zallevia.ElreVia.Contract;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class LibraryLoader : ICdsLibraryLoader
    {
        /// <summary>
        /// The interface entry marshals the work through ElreVia.Singleton.Invoke at normal
        /// dispatcher priority, without cancellation. The public overload runs on whatever thread
        /// calls it.
        /// </summary>
        ResultVoid ICdsLibraryLoader.LoadLibrary(Guid applicationObjectGuid, string title, string company, Version version)
        {
            return ElreVia.Singleton.Invoke(() => LoadLibrary(applicationObjectGuid, title, company, version), DispatcherPriority.Normal, CancellationToken.None);
        }

        public ResultVoid LoadLibrary(Guid applicationObjectGuid, string title, string company, Version version)
        {
            return InvokeHelper.SafeInvoke(() =>
            {
                var libraryMgr = APEnvironment.ManagedLibraryMgr;
                var loader = APEnvironment.LibraryLoader;
                IManagedLibrary lib;
                var libs = libraryMgr.GetAllLibraries(true);
                // The exact match uses Version equality, so 1.0 does not match 1.0.0.0. Without a
                // version the highest one wins, e.g. 3.5.1 and 3.5.2 give 3.5.2.
                if (version != null)
                {
                    lib = Array.Find(libs, l => l.Title == title && l.Company == company && l.Version == version);
                }
                else
                {
                    lib = libs.OrderByDescending(l => l.Version).FirstOrDefault(l => l.Title == title && l.Company == company);
                }

                // SafeInvoke turns the thrown exception into the error text of the returned
                // ResultVoid.
                if (lib == null)
                {
                    throw new Exception("Library '" + title + "' from company '" + company + "'");
                }

                loader.LoadLibrary(lib.DisplayName, ElreVia.Singleton.ProjectManager.ProjectHandle, applicationObjectGuid, false);
            });
        }
    }
}
