/*
 * Attaches a prefix to the navigator's TreeTableModel.UpdateNodes overload that takes a Guid
 * sequence and a bool. The prefix returns true, so the original still runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;

namespace Zallevia.FunctionTool.ElreViaService.Patch
{
    internal class TreeTableModelPatch : Patch
    {
        private static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static bool _applied;

        internal static void ApplyPatch(Harmony patchManager)
        {
            if (_applied)
                return;

            var treeTableModel = GetAssemblyByName("NavigatorControl.plugin")
                ?.GetType("_3S.ElreVia.NavigatorControl.TreeTableModel");

            // The argument-type array selects the single overload with that signature among any
            // others named UpdateNodes.
            ApplyPatch(patchManager, AccessTools.Method(treeTableModel, "UpdateNodes", new[] { typeof(IEnumerable<Guid>), typeof(bool) }),
                AccessTools.Method(typeof(TreeTableModelPatch), nameof(UpdateNodes)));

            // Set even when the type was not found, so later calls do not try again.
            _applied = true;
        }

        private static bool UpdateNodes(object __instance, IEnumerable<Guid> __0, bool __1) => true;
    }
}
