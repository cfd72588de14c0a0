/*
 * Base for wrappers that call possibly remote objects without letting failures escape. Both
 * SafeInvoke forms run the call, send RemotingException and AppDomainUnloadedException to
 * OnRemoteObjectUnreachable, and send any other exception to OnException. Both hooks do nothing
 * unless overridden.
 */
using System;

namespace Zallevia.FunctionTool.ElreVia
{
    public abstract class RemoteObjectWrapper
    {
        protected void SafeInvoke(Action action)
        {
            try
            {
                action();
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                OnRemoteObjectUnreachable();
            }
            catch (AppDomainUnloadedException)
            {
                OnRemoteObjectUnreachable();
            }
            catch (Exception e)
            {
                OnException(e);
            }
        }

        protected T SafeInvoke<T>(Func<T> function, T defaultValue = default(T))
        {
            try
            {
                return function();
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                OnRemoteObjectUnreachable();
            }
            catch (AppDomainUnloadedException)
            {
                OnRemoteObjectUnreachable();
            }
            catch (Exception e)
            {
                OnException(e);
            }

            // Reached only after a caught exception; defaultValue is default(T) unless the caller
            // supplies one, e.g. null for a Task.
            return defaultValue;
        }

        protected virtual void OnRemoteObjectUnreachable()
        {
        }

        protected virtual void OnException(Exception ex)
        {
        }
    }
}
