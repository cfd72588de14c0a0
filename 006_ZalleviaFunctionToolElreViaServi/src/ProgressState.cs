/*
 * The states an operation's progress can be in: running, canceled or finished.
 */
namespace Zallevia.FunctionTool.ElreViaService
{
    internal enum ProgressState { Running, Canceled, Finished }
}
