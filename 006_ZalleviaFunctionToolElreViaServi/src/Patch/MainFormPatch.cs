/*
 * Reroutes a host main form's view handling through Harmony patches, so that while a workspace
 * window has focus, calls to open, close, query and list views go to the Frame's workspace instead
 * of the main form. ApplyPatch is called with the live main form. It looks up each target method
 * on that form's runtime type and installs a static replacement here, mostly prefixes that return
 * false to skip the original. It also installs one postfix and stub methods through which prefixes
 * reach the unpatched list methods. The static Suspended flag and the cached _nHook field are
 * shared state read later by the hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using HarmonyLib;

namespace Zallevia.FunctionTool.ElreViaService.Patch
{
    internal class MainFormPatch : Patch
    {
        /// <summary>
        /// Used only by OnHookProc to hand a hook call on to the next hook in the chain, using the
        /// form's own hook handle, while the form's own handler is skipped.
        /// </summary>
        [DllImport("user32", EntryPoint = "CallNextHookEx")]
        private static extern int CallNextHook(int nHook, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Static, so it holds the field found by the most recent ApplyPatch call. It stays null
        /// when the field is missing or is not an int, and in that case OnHookProc always leaves
        /// the call to the original handler.
        /// </summary>
        private static System.Reflection.FieldInfo _nHookField;

        /// <summary>
        /// While true, the open, close and list prefixes return true at once so the originals run
        /// unchanged. The ActiveView and EditorViewInFront accessors, visibility, caption, context
        /// menu, closing and hook patches do not read it.
        /// </summary>
        internal static bool Suspended { get; set; }

        /// <summary>
        /// Returns true, meaning leave the call to the main form, when no workspace is active, when
        /// focus is inside the main form, or when the main form's PreferMainForm is set. Example: a
        /// workspace is active, focus is in a secondary window and PreferMainForm is false, so the
        /// result is false and callers reroute to the Frame.
        /// </summary>
        private static bool IsMainFormActive(View.Workspace activeWorkspace)
        {
            if (activeWorkspace == null)
            {
                return true;
            }

            Frame frame = ElreVia.Singleton.Frame;
            Form mainForm = frame.MainForm.InnerForm;
            return mainForm.ContainsFocus || frame.MainForm.PreferMainForm;
        }

        /// <summary>
        /// Methods are resolved on mainForm.GetType(), so the actual form instance is needed and
        /// not its declared type. Lookups by name alone, such as OnClosing or CloseView, throw
        /// AmbiguousMatchException if that type has more than one method with the name, which is
        /// why overloaded targets pass parameter types.
        /// </summary>
        internal static void ApplyPatch(global::HarmonyLib.Harmony patchManager, Form mainForm)
        {
            Type originalClass = mainForm.GetType();

            // Hide instead of close
            ApplyPatch(patchManager,
                originalClass.GetMethod("OnClosing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                typeof(MainFormPatch).GetMethod(nameof(OnClosing),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Open context menu for workspace mainview and views
            ApplyPatch(patchManager,
                originalClass.GetMethod("DisplayContextMenu", new[]
                {
                    typeof(Guid),
                    typeof(Guid[]),
                    typeof(ContextMenuFilterCallback),
                    typeof(Control),
                    typeof(System.Drawing.Point)
                }),
                typeof(MainFormPatch).GetMethod(nameof(DisplayContextMenu),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Open view for workspace mainview and views
            ApplyPatch(patchManager,
                originalClass.GetMethod("OpenView", new[]
                {
                    typeof(Guid),
                    typeof(string)
                }),
                typeof(MainFormPatch).GetMethod(nameof(OpenView1),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Open view for workspace mainview and views
            ApplyPatch(patchManager,
                originalClass.GetMethod("OpenView", new[]
                {
                    typeof(Guid),
                    typeof(string),
                    typeof(bool)
                }),
                typeof(MainFormPatch).GetMethod(nameof(OpenView2),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Close view for workspace mainview and views
            ApplyPatch(patchManager,
                originalClass.GetMethod("CloseView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                typeof(MainFormPatch).GetMethod(nameof(CloseView),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Open editor view for workspace mainview and views
            ApplyPatch(patchManager,
                originalClass.GetMethod("OpenEditorView", new[]
                {
                    typeof(IMetaObjectStub),
                    typeof(Guid),
                    typeof(string)
                }),
                typeof(MainFormPatch).GetMethod(nameof(OpenEditorView),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Get active view for workspace mainview
            System.Reflection.PropertyInfo prop = originalClass.GetProperty("ActiveView",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            // The null-conditional gives a null accessor when the property is not found, instead
            // of throwing here.
            ApplyPatch(patchManager, prop?.GetMethod,
                typeof(MainFormPatch).GetMethod(nameof(GetActiveView),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Set active view for workspace mainview
            ApplyPatch(patchManager, prop?.SetMethod,
                typeof(MainFormPatch).GetMethod(nameof(SetActiveView),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Get editorview in fron for workspace mainview
            prop = originalClass.GetProperty("EditorViewInFront",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            ApplyPatch(patchManager, prop?.GetMethod,
                typeof(MainFormPatch).GetMethod(nameof(GetEditorViewInFront),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Set editorview in front for workspace mainview
            ApplyPatch(patchManager, prop?.SetMethod,
                typeof(MainFormPatch).GetMethod(nameof(SetEditorViewInFront),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Set cursor to default for secondary windows
            ApplyPatch(patchManager,
                originalClass.GetMethod("PreFilterMessage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                null, postFixMethod: typeof(MainFormPatch).GetMethod(nameof(AfterPreFilterMessage),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Set title for main window
            ApplyPatch(patchManager,
                originalClass.GetMethod("AdaptCaption", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic),
                typeof(MainFormPatch).GetMethod(nameof(AdaptCaption),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Update title only for window view
            ApplyPatch(patchManager,
                originalClass.GetMethod("UpdateCaption", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),
                typeof(MainFormPatch).GetMethod(nameof(UpdateCaption),
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));

            // Get the visibility of a view in the current workspace
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "GetVisibility", new[]
                {
                    typeof(IView)
                }),
                AccessTools.Method(typeof(MainFormPatch), nameof(GetVisibility)));

            // Get whether a view is visible in the current workspace
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "IsVisible", new[]
                {
                    typeof(IView)
                }),
                AccessTools.Method(typeof(MainFormPatch), nameof(IsVisibile)));

            // Get the view info of a view in the current workspace
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "GetViewInfo", new[]
                {
                    typeof(IView)
                }),
                AccessTools.Method(typeof(MainFormPatch), nameof(GetViewInfo)));

            // Add implict workspace specific views to global views
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "GetViews", Array.Empty<Type>()),
                AccessTools.Method(typeof(MainFormPatch), nameof(GetViews0)),
                null,
                AccessTools.Method(typeof(MainFormPatch), nameof(OriginalGetViews0)), null
            );

            // Add implict workspace specific views to global views
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "GetViews", new[]
                {
                    typeof(Guid)
                }),
                AccessTools.Method(typeof(MainFormPatch), nameof(GetViews1)),
                null,
                AccessTools.Method(typeof(MainFormPatch), nameof(OriginalGetViews1)), null
            );

            // Add implict workspace specific editor views to global editor views
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "GetEditorViews", Array.Empty<Type>()),
                AccessTools.Method(typeof(MainFormPatch), nameof(GetEditorViews0)),
                null,
                AccessTools.Method(typeof(MainFormPatch), nameof(OriginalGetEditorViews0)), null
            );

            // Add implict workspace specific editor views to global editor views
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "GetEditorViews", new Type[]
                {
                    typeof(IMetaObjectStub)
                }),
                AccessTools.Method(typeof(MainFormPatch), nameof(GetEditorViews1)),
                null,
                AccessTools.Method(typeof(MainFormPatch), nameof(OriginalGetEditorViews1)), null
            );

            // Add implict workspace specific editor views to global editor views
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "GetEditorViews", new[]
                {
                    typeof(int),
                    typeof(Guid)
                }),
                AccessTools.Method(typeof(MainFormPatch), nameof(GetEditorViews2)),
                null,
                AccessTools.Method(typeof(MainFormPatch), nameof(OriginalGetEditorViews2)), null
            );

            // AccessTools.Method also finds non-public members, so OnHookProc is located whatever
            // its visibility on the form type.
            ApplyPatch(patchManager,
                AccessTools.Method(originalClass, "OnHookProc"),
                AccessTools.Method(typeof(MainFormPatch), nameof(OnHookProc)));
            // The field is read back by OnHookProc with an (int) unboxing cast. A field of any
            // other type would fail there with InvalidCastException on every hook call, so it is
            // cleared here and the hook redirect is disabled.
            _nHookField = originalClass.GetField("_nHook", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (_nHookField == null)
            {
                _logger.Warn(() => "Could not locate field '_nHook' in class '" + originalClass.Name + "'!");
            }
            else
            {
                if (_nHookField.FieldType != typeof(int))
                {
                    _logger.Warn(() => "Field '_nHook' in class '" + originalClass.Name + "' has unexpected type '" + _nHookField.FieldType.Name + "'!");
                    _nHookField = null;
                }
            }
        }

        /// <summary>
        /// Always returns false, so the form's own OnClosing never runs. Cancel is set before any
        /// branch, so the window is never closed on any path. When a handle exists, the Closing
        /// event is raised through the main form wrapper. If a listener cancels, a non-blank reason
        /// is shown to the user. Otherwise the form is only hidden and stays alive.
        /// </summary>
        private static bool OnClosing(Form __instance, System.ComponentModel.CancelEventArgs __0)
        {
            CdsMainForm form = ElreVia.Singleton.Frame.MainForm;

            __0.Cancel = true;

            if (!__instance.IsHandleCreated)
            {
                return false;
            }

            ClosingEventArgs closingEventArgs = new ClosingEventArgs();
            form.RaiseClosing(closingEventArgs);

            if (closingEventArgs.Canceled)
            {
                if (!string.IsNullOrWhiteSpace(closingEventArgs.CancelReason))
                {
                    APEnvironment.Engine.MessageService.Information(closingEventArgs.CancelReason);
                }
                return false;
            }

            __instance.Hide();

            return false;
        }

        /// <summary>
        /// The Frame's boolean is returned as the prefix result. True lets the original
        /// DisplayContextMenu run as well, and false skips it.
        /// </summary>
        private static bool DisplayContextMenu(Form __instance, Guid __0, Guid[] __1, ContextMenuFilterCallback __2, Control __3, Point __4)
        {
            return ElreVia.Singleton.Frame.DisplayContextMenu(__0, __1, __2, __3, __4);
        }

        /// <summary>
        /// Replaces OpenView(Guid, string) only when IsMainFormActive is false. The active
        /// workspace is passed explicitly so the Frame opens the view there. Because the original
        /// is skipped, the __result assigned here becomes the caller's return value.
        /// </summary>
        private static bool OpenView1(Form __instance, ref IView __result, Guid __0, string __1)
        {
            if (Suspended) return true;

            Frame frame = ElreVia.Singleton.Frame;
            View.Workspace workspace = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace;
            if (IsMainFormActive(workspace))
            {
                return true;
            }

            __result = frame.OpenView(__0, __1, workspace);

            return false;
        }

        /// <summary>
        /// Same routing as OpenView1, with the extra bool argument forwarded to the Frame
        /// unchanged.
        /// </summary>
        private static bool OpenView2(Form __instance, ref IView __result, Guid __0, string __1, bool __2)
        {
            if (Suspended) return true;

            Frame frame = ElreVia.Singleton.Frame;
            View.Workspace workspace = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace;
            if (IsMainFormActive(workspace))
            {
                return true;
            }

            __result = frame.OpenView(__0, __1, __2, workspace);

            return false;
        }

        /// <summary>
        /// No focus check is made. The choice depends only on whether the view is among the Frame's
        /// workspace views, found by a linear Contains. Those views are closed by the Frame and the
        /// original is skipped. Every other view goes to the original CloseView.
        /// </summary>
        private static bool CloseView(Form __instance, IView __0)
        {
            if (Suspended) return true;

            Frame frame = ElreVia.Singleton.Frame;

            if (frame.GetWorkspaceViews().Contains(__0))
            {
                frame.CloseView(__0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same focus-based routing as OpenView1, for editor views. The stub, id and string are
        /// forwarded together with the active workspace.
        /// </summary>
        private static bool OpenEditorView(Form __instance, ref IEditorView __result, IMetaObjectStub __0, Guid __1, string __2)
        {
            if (Suspended) return true;

            Frame frame = ElreVia.Singleton.Frame;
            View.Workspace workspace = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace;
            if (IsMainFormActive(workspace))
            {
                return true;
            }

            __result = frame.OpenEditorView(__0, __1, __2, workspace);
            return false;
        }
        /// <summary>
        /// While a workspace window has focus, reads of the main form's ActiveView return the
        /// Frame's active view instead.
        /// </summary>
        private static bool GetActiveView(Form __instance, ref IView __result)
        {
            Frame frame = ElreVia.Singleton.Frame;
            View.Workspace workspace = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace;
            if (IsMainFormActive(workspace))
            {
                return true;
            }

            __result = frame.ActiveView;

            return false;
        }

        /// <summary>
        /// Harmony binds the parameter named value to the setter's argument. When rerouted, the
        /// assignment goes only to the Frame, and the main form's own setter is skipped.
        /// </summary>
        private static bool SetActiveView(Form __instance, IView value)
        {
            Frame frame = ElreVia.Singleton.Frame;
            View.Workspace workspace = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace;
            if (IsMainFormActive(workspace))
            {
                return true;
            }

            frame.ActiveView = value;
            return false;
        }

        /// <summary>
        /// Counterpart of GetActiveView for EditorViewInFront, with the same focus rule.
        /// </summary>
        private static bool GetEditorViewInFront(Form __instance, ref IEditorView __result)
        {
            Frame frame = ElreVia.Singleton.Frame;
            View.Workspace workspace = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace;
            if (IsMainFormActive(workspace))
            {
                return true;
            }

            __result = frame.EditorViewInFront;
            return false;
        }

        /// <summary>
        /// Counterpart of SetActiveView. When rerouted, the main form's setter does not run.
        /// </summary>
        private static bool SetEditorViewInFront(Form __instance, IEditorView value)
        {
            Frame frame = ElreVia.Singleton.Frame;
            View.Workspace workspace = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace;
            if (IsMainFormActive(workspace))
            {
                return true;
            }

            frame.EditorViewInFront = value;
            return false;
        }

        /// <summary>
        /// Postfix: runs after the original PreFilterMessage and does not change its return value.
        /// On a key-down message it resets the cursor of the Frame's inner frame. This happens only
        /// when that inner frame is a Form; otherwise the as-cast gives null and nothing is done.
        /// Other messages are ignored.
        /// </summary>
        private static void AfterPreFilterMessage(Form __instance, ref Message m)
        {
            switch (m.Msg)
            {
                case 256: // WM_KEYDOWN
                    {
                        Form form = ElreVia.Singleton.Frame.InnerFrame as Form;
                        if (form == null) break;

                        form.Cursor = Cursors.Default;
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the whole caption itself and returns false, so the original never runs. An OEM
        /// customization value for Frame/Caption wins outright. Otherwise, with a primary project,
        /// the caption is the project's file name, plus " [ReadOnly]" if any read-only check hits,
        /// plus "*" when the project is dirty. Example: a dirty, writable project at a path ending
        /// in Plant.project gives "Plant.project* - " followed by the base caption and a space.
        /// </summary>
        private static bool AdaptCaption(Form __instance)
        {
            string caption;
            string baseCaption = "ELREVIA@Zallevia Automation Suite";
            if (APEnvironment.Engine.OEMCustomization.HasValue("Frame", "Caption"))
            {
                caption = APEnvironment.Engine.OEMCustomization.GetStringValue("Frame", "Caption");
            }
            else
            {
                string companyName = string.Empty;
                IProject primaryProject = APEnvironment.Engine.Projects.PrimaryProject;
                if (primaryProject != null)
                {
                    string name = System.IO.Path.GetFileName(primaryProject.Path);

                    bool readOnly = false;
                    // The concurrent-use and write-protection checks run only for projects that
                    // implement IProject6. The ReadOnly attribute check below applies to every
                    // project. The out values are discarded; only the boolean result matters.
                    if (primaryProject is IProject6 project6)
                    {
                        if (project6.IsConcurrentlyUsed(out string _, out string _, out int _))
                        {
                            readOnly = true;
                        }

                        if (project6.GetWriteProtectionMode() != ProjectWriteProtectionMode.NotProtected)
                        {
                            readOnly = true;
                        }
                    }

                    if (primaryProject.HasAttribute(ProjectAttributes.ReadOnly))
                    {
                        readOnly = true;
                    }

                    if (readOnly)
                    {
                        name += " [ReadOnly]";
                    }

                    caption = !primaryProject.Dirty ? name + " - " + baseCaption + " " + companyName : name + "* - " + baseCaption + " " + companyName;
                }
                else
                {
                    caption = baseCaption + " " + companyName;
                }
            }

            __instance.Text = caption;
            return false;
        }

        /// <summary>
        /// Inverts the workspace manager's result. When it returns true, the caption is taken as
        /// handled and the original UpdateCaption is skipped. When it returns false, the original
        /// runs.
        /// </summary>
        private static bool UpdateCaption(IView __0) { return !ElreVia.Singleton.WorkspaceManager.UpdateCaption(__0); }

        /// <summary>
        /// A null visibility means the Frame does not know the view, so the original IsVisible
        /// decides. Otherwise only ViewVisibility.Visible gives true, and every other value gives
        /// false.
        /// </summary>
        private static bool IsVisibile(IView __0, ref bool __result)
        {
            ViewVisibility? visibility = ElreVia.Singleton.Frame.GetWorkspaceVisibility(__0);
            if (visibility == null) return true;

            __result = visibility.Value == ViewVisibility.Visible;

            return false;
        }

        /// <summary>
        /// Same null rule as IsVisibile. A known view returns the Frame's visibility value as is.
        /// </summary>
        private static bool GetVisibility(IView __0, ref ViewVisibility __result)
        {
            ViewVisibility? visibility = ElreVia.Singleton.Frame.GetWorkspaceVisibility(__0);
            if (visibility == null)
            {
                return true;
            }

            __result = visibility.Value;
            return false;
        }

        /// <summary>
        /// A null view info leaves the question to the original GetViewInfo. Any non-null info from
        /// the Frame replaces it.
        /// </summary>
        private static bool GetViewInfo(IView __0, ref IViewInfo __result)
        {
            IViewInfo viewInfo = ElreVia.Singleton.Frame.GetWorkspaceViewInfo(__0);
            if (viewInfo == null)
            {
                return true;
            }

            __result = viewInfo;
            return false;
        }

        /// <summary>
        /// The unpatched list is taken through OriginalGetViews0. Calling the patched GetViews here
        /// would re-enter this prefix. Workspace views are appended after the main form's views
        /// into a new array, and duplicates are not removed.
        /// </summary>
        private static bool GetViews0(IFrame __instance, ref IView[] __result)
        {
            if (Suspended) return true;

            IView[] views = OriginalGetViews0(__instance);
            IEnumerable<IView> simulationViews = ElreVia.Singleton.Frame.GetWorkspaceViews();

            __result = views.Concat(simulationViews).ToArray();
            return false;
        }

        /// <summary>
        /// Both sides are filtered by the same Guid, so the combined array covers one view factory,
        /// with the main form's views first.
        /// </summary>
        private static bool GetViews1(IFrame __instance, Guid __0, ref IView[] __result)
        {
            if (Suspended) return true;

            IView[] views = OriginalGetViews1(__instance, __0);
            IEnumerable<IView> simulationViews = ElreVia.Singleton.Frame.GetWorkspaceViews(__0);

            __result = views.Concat(simulationViews).ToArray();
            return false;
        }

        /// <summary>
        /// Same merge as GetViews0 for editor views: the original ones first, then the Frame's
        /// workspace editor views.
        /// </summary>
        private static bool GetEditorViews0(IFrame __instance, ref IEditorView[] __result)
        {
            if (Suspended) return true;

            IEditorView[] editorViews = OriginalGetEditorViews0(__instance);
            IEnumerable<IEditorView> simulationEditorViews = ElreVia.Singleton.Frame.GetWorkspaceEditorViews();

            __result = editorViews.Concat(simulationEditorViews).ToArray();
            return false;
        }

        /// <summary>
        /// Same merge, with both lists restricted to the given object stub.
        /// </summary>
        private static bool GetEditorViews1(IFrame __instance, IMetaObjectStub __0, ref IEditorView[] __result)
        {
            if (Suspended) return true;

            IEditorView[] editorViews = OriginalGetEditorViews1(__instance, __0);
            IEnumerable<IEditorView> simulationEditorViews = ElreVia.Singleton.Frame.GetWorkspaceEditorViews(__0);

            __result = editorViews.Concat(simulationEditorViews).ToArray();
            return false;
        }

        /// <summary>
        /// Same merge, with the int and Guid arguments passed unchanged to both the original and
        /// the Frame.
        /// </summary>
        private static bool GetEditorViews2(IFrame __instance, int __0, Guid __1, ref IEditorView[] __result)
        {
            if (Suspended) return true;

            IEditorView[] editorViewInFrame = OriginalGetEditorViews2(__instance, __0, __1);
            IEnumerable<IEditorView> simulationEditorViews = ElreVia.Singleton.Frame.GetWorkspaceEditorViews(__0, __1);

            __result = editorViewInFrame.Concat(simulationEditorViews).ToArray();
            return false;
        }

        /// <summary>
        /// When the field was not resolved, or focus is inside the main form, the form's own hook
        /// handler runs. Otherwise that handler is skipped. The call is passed to the next hook
        /// using the handle stored in this form instance, and that hook's return value becomes the
        /// result.
        /// </summary>
        private static bool OnHookProc(IFrame __instance, int __0, IntPtr __1, IntPtr __2, ref int __result)
        {
            if ((_nHookField == null) || ElreVia.Singleton.Frame.MainForm.InnerForm.ContainsFocus)
            {
                return true;
            }
            __result = CallNextHook((int)_nHookField.GetValue(__instance), __0, __1, __2);
            return false;
        }

        /// <summary>
        /// The body only throws. GetViews0 relies on ApplyPatch, which receives this method
        /// alongside the prefix, so that calls reach the original parameterless GetViews.
        /// </summary>
        private static IView[] OriginalGetViews0(object instance) { throw new NotImplementedException("It's a stub"); }

        /// <summary>
        /// Reached from GetViews1 for the original GetViews(Guid). Its own body only throws.
        /// </summary>
        private static IView[] OriginalGetViews1(object instance, Guid factoryGuid)
        {
            throw new NotImplementedException("It's a stub");
        }

        /// <summary>
        /// Reached from GetEditorViews0 for the original parameterless GetEditorViews. Its own body
        /// only throws.
        /// </summary>
        private static IEditorView[] OriginalGetEditorViews0(object instance) { throw new NotImplementedException("It's a stub"); }

        /// <summary>
        /// Reached from GetEditorViews1 for the original GetEditorViews(IMetaObjectStub). Its own
        /// body only throws.
        /// </summary>
        private static IEditorView[] OriginalGetEditorViews1(object instance, IMetaObjectStub metaObject)
        {
            throw new NotImplementedException("It's a stub");
        }

        /// <summary>
        /// Reached from GetEditorViews2 for the original GetEditorViews(int, Guid). Its own body
        /// only throws.
        /// </summary>
        private static IEditorView[] OriginalGetEditorViews2(object instance, int projectHandle, Guid objectGuid)
        {
            throw new NotImplementedException("It's a stub");
        }
    }
}
