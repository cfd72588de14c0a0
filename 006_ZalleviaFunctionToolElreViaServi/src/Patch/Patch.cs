/*
 * Holds the shared helpers for the patch classes: locating a loaded assembly by its simple name
 * and applying a Harmony reverse patch, prefix or postfix to one target method. Failures are
 * logged and never thrown, so callers can apply several patches in a row without guarding each
 * one.
 */
using System;
using System.Linq;
using System.Reflection;
using HarmonyLib;

namespace Zallevia.FunctionTool.ElreViaService.Patch
{
    public class Patch
    {
        /// <summary>
        /// Subclasses declare their own private _logger, which hides this one in their bodies, so
        /// only messages from the helpers here are logged under this type.
        /// </summary>
        protected static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns null when no loaded assembly has that name; SingleOrDefault throws if two or
        /// more do, which the callers do not catch.
        /// </summary>
        public static Assembly GetAssemblyByName(string name)
            => AppDomain.CurrentDomain.GetAssemblies()
                .SingleOrDefault(assembly => assembly.GetName().Name == name);

        /// <summary>
        /// methodHint only improves the warning text when originalMethod is null; callers pass null
        /// preFixMethod to add just a postfix.
        /// </summary>
        public static void ApplyPatch(Harmony patchManager,
            MethodInfo originalMethod,
            MethodInfo preFixMethod,
            MethodInfo postFixMethod = null,
            MethodInfo originalStubMethod = null,
            string methodHint = null)
        {
            try
            {
                if (originalMethod != null)
                {
                    string assemblyFullName = originalMethod.DeclaringType?.Assembly?.FullName ?? "Unknown Assembly!!";

                    // The reverse patch runs first, so the stub receives the original body before
                    // any prefix or postfix changes the method.
                    if (originalStubMethod != null)
                    {
                        var reversePatcher = patchManager.CreateReversePatcher(originalMethod, new HarmonyMethod(originalStubMethod));
                        reversePatcher.Patch(HarmonyReversePatchType.Original);
                    }

                    // With neither a prefix nor a postfix there is nothing to attach, and only a
                    // warning is logged.
                    if (preFixMethod != null || postFixMethod != null)
                    {
                        patchManager
                            .Patch(originalMethod,
                                prefix: preFixMethod != null ? new HarmonyMethod(preFixMethod) : null,
                                postfix: postFixMethod != null ? new HarmonyMethod(postFixMethod) : null);
                        _logger.Info(() => $"Successfully patched '{originalMethod.FullDescription()}' in [{assemblyFullName}] with {preFixMethod?.FullDescription()}, {postFixMethod?.FullDescription()}");
                    }
                    else
                        _logger.Warn(() => $"Could not locate patched method for original method '{originalMethod.Name}' in [{assemblyFullName}]!");
                }
                else
                    _logger.Warn(() => string.IsNullOrWhiteSpace(methodHint) ? "Could not locate original method!" : $"Could not locate original method '{methodHint}'!");
            }
            catch (Exception e)
            {
                // Any exception from Harmony ends up here, so a failed patch leaves the method
                // untouched and execution continues with the next ApplyPatch call.
                _logger.Error(() => $"Unable to patch '{originalMethod?.Name}'!", e);
            }
        }
    }
}
