/*
 * Handler signature for cancelable events that receive CancelEventArgsEx.
 */
namespace _3S.ElreVia.Utilities
{
    public delegate void CancelEventHandlerEx(object sender, CancelEventArgsEx e);
}
