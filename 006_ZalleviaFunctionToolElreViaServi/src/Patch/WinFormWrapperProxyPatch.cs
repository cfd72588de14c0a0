/*
 * Makes windows and message boxes from the IDE's plugins use the main frame as their owner. It
 * redirects the FrameForm getters and the message service's ParentControl getter to the frame and
 * skips their originals. It also rewrites the owner argument of Form.Show, Form.ShowDialog and the
 * private MessageBox ShowCore methods before those originals run. Every target is resolved by name
 * from the loaded assemblies, and any that is missing only produces a warning from the base
 * ApplyPatch.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core.Views;
using Zallevia.ToolSuite.SDK.Interop;

namespace Zallevia.FunctionTool.ElreViaService.Patch
{
    internal class WinFormWrapperProxyPatch : Patch
    {
        private static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        internal static void ApplyPatch(HarmonyLib.Harmony patchManager)
        {
            var comPatcher = GetAssemblyByName("ComponentModelWin.plugin")
                ?.GetType("ELREVIA.ComponentModelWin.InjectionValue.WinFormWrapperProxy");

            // Targets the public instance FrameForm getter of the proxy; ?.GetMethod yields null
            // when the type or property is missing.
            ApplyPatch(patchManager, originalMethod: comPatcher?.GetProperty("FrameForm", BindingFlags.Instance | BindingFlags.Public)?.GetMethod,
                preFixMethod: typeof(WinFormWrapperProxyPatch).GetMethod(nameof(GetFrameForm),
                    BindingFlags.Static | BindingFlags.NonPublic));

            var systemInstances = GetAssemblyByName("SystemInstances")
                ?.GetType("_3S.ElreVia.Core.SystemInstances");

            ApplyPatch(patchManager, originalMethod: systemInstances?.GetProperty("FrameForm", BindingFlags.Static | BindingFlags.Public)?.GetMethod,
                preFixMethod: typeof(WinFormWrapperProxyPatch).GetMethod(nameof(GetFrameForm),
                    BindingFlags.Static | BindingFlags.NonPublic),
                methodHint: "_3S.ElreVia.Core.SystemInstances.get_FrameForm()");

            var winformMessageBox = GetAssemblyByName("System.Windows.Forms")
                ?.GetType("System.Windows.Forms.MessageBox");

            if (winformMessageBox != null)
            {
                // Every private static MessageBox method whose name contains ShowCore gets the
                // same prefix, which expects the owner as the first parameter and the options as
                // the seventh.
                foreach (var method in winformMessageBox
                    .GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
                    .Where(m => m.Name.Contains("ShowCore")))
                {
                    ApplyPatch(patchManager, originalMethod: method,
                        preFixMethod: typeof(WinFormWrapperProxyPatch).GetMethod(nameof(ShowCorePrefix),
                            BindingFlags.Static | BindingFlags.NonPublic));
                }
            }
            else
                _logger.Warn(() => "Could not locate 'System.Windows.Forms.MessageBox'! (assembly not loaded?)");

            var winformForm = GetAssemblyByName("System.Windows.Forms")
                ?.GetType("System.Windows.Forms.Form");
            // Only the overloads that take an IWin32Window owner are patched, since the prefixes
            // replace that argument.
            ApplyPatch(patchManager, originalMethod: winformForm?.GetMethod("ShowDialog", new[] { typeof(IWin32Window) }),
                preFixMethod: typeof(WinFormWrapperProxyPatch).GetMethod(nameof(ShowDialog),
                    BindingFlags.Static | BindingFlags.NonPublic));
            ApplyPatch(patchManager, originalMethod: winformForm?.GetMethod("Show", new[] { typeof(IWin32Window) }),
                preFixMethod: typeof(WinFormWrapperProxyPatch).GetMethod(nameof(Show),
                    BindingFlags.Static | BindingFlags.NonPublic));

            var messageService = GetAssemblyByName("Frame.plugin")
                ?.GetType("_3S.ElreVia.Frame.MessageService");
            ApplyPatch(patchManager, originalMethod: HarmonyLib.AccessTools.PropertyGetter(messageService, "ParentControl"),
                preFixMethod: typeof(WinFormWrapperProxyPatch).GetMethod(nameof(GetParentControl),
                    BindingFlags.Static | BindingFlags.NonPublic));
        }

        /// <summary>
        /// Returning false makes Harmony skip the original getter and return the frame stored in
        /// __result.
        /// </summary>
        private static bool GetFrameForm(ref IWinFormWrapper __result)
        {
            __result = ElreVia.Singleton.Frame;

            return false;
        }

        /// <summary>
        /// Builds a fresh owner object from the frame's current handle on each call.
        /// </summary>
        private static bool GetParentControl(ref IWin32Window __result)
        {
            __result = new Win32Window(ElreVia.Singleton.Frame.Handle);

            return false;
        }

        /// <summary>
        /// The owner is replaced through ref __0, and returning true makes the original Show use
        /// it.
        /// </summary>
        private static bool Show(Form __instance, ref IWin32Window __0)
        {
            InnerShow(__instance, ref __0, centerAndTopMost: false);
            return true;
        }

        private static bool ShowDialog(Form __instance, ref IWin32Window __0)
        {
            InnerShow(__instance, ref __0, centerAndTopMost: true);
            return true;
        }

        /// <summary>
        /// The owner is replaced even when the frame handle is zero; the positioning below is
        /// skipped in that case or when the frame rectangle cannot be read.
        /// </summary>
        private static void InnerShow(Form __instance, ref IWin32Window owner, bool centerAndTopMost)
        {
            IntPtr handle = ElreVia.Singleton.Frame.Handle;
            owner = new Win32Window(handle);

            if (handle == IntPtr.Zero || !WindowHelper.GetWindowRect(handle, out RectW rect))
                return;

            if (centerAndTopMost)
            {
                // ShowDialog is centered on its owner and brought to the front instead of being
                // placed by hand.
                __instance.StartPosition = FormStartPosition.CenterParent;
                __instance.BringToFront();
            }
            else
            {
                // For a frame at left 100, top 50, right 1300, bottom 950 and a 400 by 300 form: w
                // is 1200, h is 900, x = 100 + max(600 - 200, 10) = 500 and y = 50 + max(300 -
                // 150, 10) = 200.
                __instance.StartPosition = FormStartPosition.Manual;

                // Get the width and height of window
                int w = rect.Right - rect.Left;
                int h = rect.Bottom - rect.Top;

                // Calculate position
                int x = rect.Left + Math.Max((w / 2) - (__instance.Width / 2), 10);
                // The form is centered horizontally and at one third of the frame height; the Max
                // with 10 keeps it at least 10 pixels inside the frame's left and top edges when
                // it is larger than the space available.
                int y = rect.Top + Math.Max((h / 3) - (__instance.Height / 2), 10);

                __instance.Location = new Point(x, y);
            }
        }

        /// <summary>
        /// Parameter __0 is the owner and __6 is the MessageBoxOptions argument of ShowCore. The
        /// prefix always returns true, so the original shows the box with the changed values.
        /// </summary>
        private static bool ShowCorePrefix(ref IWin32Window __0, ref MessageBoxOptions __6)
        {
            if (__0 != null) // we only want to alter the 'owner' window
                return true;

            IntPtr frameHandle = ElreVia.Singleton.Frame.Handle;
            if (frameHandle != IntPtr.Zero)
            {
                __0 = new Win32Window(frameHandle); // the frame controls the ElreVia IDE
                // WinForms rejects an owner combined with ServiceNotification or
                // DefaultDesktopOnly, so both flags are cleared once an owner is set.
                __6 &= ~(MessageBoxOptions.ServiceNotification | MessageBoxOptions.DefaultDesktopOnly);
            }
            else
            {
                // If it was only 'ServiceNotification' we would not need the 'DefaultDesktopOnly' flag anymore
                if ((__6 & MessageBoxOptions.ServiceNotification) == 0)
                    __6 |= MessageBoxOptions.DefaultDesktopOnly;
            }

            return true;
        }

        /// <summary>
        /// Wraps a raw window handle so it can be passed wherever an IWin32Window owner is
        /// expected.
        /// </summary>
        class Win32Window : IWin32Window
        {
            private readonly IntPtr _handle;
            public IntPtr Handle => _handle;

            public Win32Window(IntPtr handle)
            {
                _handle = handle;
            }
        }
    }
}
