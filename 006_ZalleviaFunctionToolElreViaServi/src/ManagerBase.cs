/*
 * Runs a subclass's Init once ElreVia has started, then sets Initialized. Before startup it waits
 * for InitCompleted, and after release it does nothing.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
  public abstract class ManagerBase
  {
    protected bool Initialized { get; private set; }

    protected ManagerBase()
    {
      if (ElreVia.Singleton.State == ElreViaState.Released)
        return;

      // This relies on enum order, so any state before Started waits for the event.
      // OnElreViaInitCompleted runs only on that path.
      if (ElreVia.Singleton.State < ElreViaState.Started)
      {
        ElreVia.Singleton.InitCompleted += this.ElreViaInitialized;
        return;
      }

      ElreVia.Singleton.InvokeAsyncIfRequired(() =>
      {
        this.Init();
        this.Initialized = true;
      });
    }

    private void ElreViaInitialized(object sender, EventArgs e)
    {
      // Unsubscribing first makes the handler run only once.
      ElreVia.Singleton.InitCompleted -= this.ElreViaInitialized;
      this.Init();
      this.Initialized = true;
      this.OnElreViaInitCompleted();
    }

    protected virtual void OnElreViaInitCompleted()
    {
    }

    protected virtual void Init()
    {
    }
  }
}
