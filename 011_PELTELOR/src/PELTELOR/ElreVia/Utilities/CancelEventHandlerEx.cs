/*
 * Handler signature for cancelable events that receive CancelEventArgsEx.
 */
namespace PELTELOR.ElreVia.Utilities
{
    public delegate void CancelEventHandlerEx(object sender, CancelEventArgsEx e);
}
