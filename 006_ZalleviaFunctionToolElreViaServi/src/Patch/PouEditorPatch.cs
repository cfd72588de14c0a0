/*
 * Attaches prefixes to the POU editor's SelectOnlineState method and to the getter and setter of
 * its OnlineState property. Each prefix returns true, so Harmony still runs the original member
 * after it. A static flag keeps the patches from being applied twice.
 */
using System;
using System.Reflection;
using HarmonyLib;

namespace Zallevia.FunctionTool.ElreViaService.Patch
{
    internal class PouEditorPatch : Patch
    {
        private static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        static bool _applied;

        /// <summary>
        /// Calls the base ApplyPatch overload that takes the target and prefix methods.
        /// </summary>
        internal static void ApplyPatch(Harmony patchManager)
        {
            if (_applied)
                return;

            Type pouEditor = GetAssemblyByName("POUEditor.plugin")
                ?.GetType("_3S.ElreVia.POUEditor.POUEditor");

            // Returns without setting _applied, so a later call can still patch once the plugin
            // assembly is loaded.
            if (pouEditor is null)
                return;

            ApplyPatch(patchManager, AccessTools.Method(pouEditor, "SelectOnlineState"),
                AccessTools.Method(typeof(PouEditorPatch), nameof(SelectOnlineState)));

            ApplyPatch(patchManager, AccessTools.PropertyGetter(pouEditor, "OnlineState"),
                AccessTools.Method(typeof(PouEditorPatch), nameof(GetOnlineState)));

            ApplyPatch(patchManager, AccessTools.PropertySetter(pouEditor, "OnlineState"),
                AccessTools.Method(typeof(PouEditorPatch), nameof(SetOnlineState)));

            // Set after the attempts even if some of them only logged a warning, so no retries
            // happen.
            _applied = true;
        }

        private static bool SelectOnlineState() => true;

        private static bool GetOnlineState() => true;

        private static bool SetOnlineState() => true;
    }
}
