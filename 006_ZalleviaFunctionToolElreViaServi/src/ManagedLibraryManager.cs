/*
 * Looks up managed libraries and returns them wrapped as ICdsManagedLibrary objects. The interface
 * methods run the public queries through ElreVia.Singleton.Invoke, while the public methods filter
 * and sort the full library list directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallevia.ElreVia;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
  using System.Windows.Threading;
  using _3S.ElreVia.LibManObject;

  public class ManagedLibraryManager : ICdsManagedLibraryManager
  {
    ICdsManagedLibrary ICdsManagedLibraryManager.GetLibrary(string title, string company, Version version)
    {
      return ElreVia.Singleton.Invoke(() => this.GetLibrary(title, company, version));
    }

    IEnumerable<ICdsManagedLibrary> ICdsManagedLibraryManager.GetLibraries(string title, string company, Version version)
    {
      return ElreVia.Singleton.Invoke(() => this.GetLibraries(title, company, version));
    }

    public ICdsManagedLibrary GetLibrary(string title, string company = null, Version version = null)
    {
      return this.GetLibraries(title, company, version)
        .FirstOrDefault();
    }

    public IEnumerable<ICdsManagedLibrary> GetLibraries(string title = null, string company = null, Version version = null)
    {
      try
      {
        IEnumerable<IManagedLibrary> allManagedLibraries = APEnvironment.ManagedLibraryMgr.GetAllLibraries(true);

        // A criterion that is given filters by equality, and one left null sorts instead. OrderBy
        // is stable, so the last sort applied becomes the primary key. With all three null,
        // results run newest version first, then by title, then by company.
        if (company != null)
          allManagedLibraries = allManagedLibraries.Where(l => l.Company == company);
        else
          allManagedLibraries = allManagedLibraries.OrderBy(l => l.Company);

        if (title != null)
          allManagedLibraries = allManagedLibraries.Where(l => l.Title == title);
        else
          allManagedLibraries = allManagedLibraries.OrderBy(l => l.Title);

        if (version != null)
          allManagedLibraries = allManagedLibraries.Where(l => l.Version == version);
        else
          allManagedLibraries = allManagedLibraries.OrderByDescending(l => l.Version);

        // ToArray runs the deferred query inside the try, so failures in the filters or sorts are
        // also caught and yield an empty array.
        return allManagedLibraries.Select(l => new ManagedLibrary(l)).Cast<ICdsManagedLibrary>().ToArray();
      }
      catch
      {
        return new ICdsManagedLibrary[0];
      }
    }
  }
}
