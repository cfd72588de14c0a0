using System.Linq;
using System.Windows.Forms;

namespace Zallevia.FunctionTool.ElreVia
{
    /// <summary>
    ///   This patch is introduced because of ElreVia send a superfluous IsFocused property change 
    ///   notification while the test step editor closed.
    /// </summary>
    internal class VisualEditorFocusPatch
    {
        internal static bool ContainsFocus(ref bool __result, Control __instance)
        {
            if (__instance.GetType().FullName != "_3S.ElreVia.VisualEditor.VisualEditor")
            {
                return true;
            }

            try
            {
                __result = ElreViaService.ElreVia.Singleton.Frame.GetFocusedControls().Contains(__instance);
                return false;
            }
            catch
            {
                return true;
            }
        }
    }
}
