/*
 * Event data of CancelEventHandlerEx: a cancelable event.
 */
using System.ComponentModel;

namespace _3S.ElreVia.Utilities
{
    public class CancelEventArgsEx : CancelEventArgs
    {
    }
}
