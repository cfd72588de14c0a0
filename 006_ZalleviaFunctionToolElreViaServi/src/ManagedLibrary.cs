/*
 * Adapts a library object from the ElreVia library manager to the ICdsManagedLibrary contract,
 * passing each property straight through to the wrapped instance.
 */
using System;
using Zallevia.ElreVia;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
  using _3S.ElreVia.LibManObject;

  public class ManagedLibrary : ICdsManagedLibrary
  {
    private readonly IManagedLibrary _innerManagedLibrary;

    public ManagedLibrary(IManagedLibrary innerManagedLibrary)
    {
      this._innerManagedLibrary = innerManagedLibrary;
    }

    /// <summary>
    /// Each property reads the wrapped library on every access, so nothing is cached in this class.
    /// </summary>
    public string DisplayName => this._innerManagedLibrary.DisplayName;

    public string Title => this._innerManagedLibrary.Title;

    public string Company => this._innerManagedLibrary.Company;

    public Version Version => this._innerManagedLibrary.Version;

    public string DefaultNamespace => this._innerManagedLibrary.DefaultNamespace;

    public string[] Dependencies => this._innerManagedLibrary.Dependencies;
  }
}
