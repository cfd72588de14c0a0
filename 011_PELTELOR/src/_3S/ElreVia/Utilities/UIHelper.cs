/*
 * Finds the controls that have keyboard focus and keeps forms on a visible screen. Focus lookup
 * either calls a caller-installed override function or walks from the Win32 focused handle up
 * through the parent controls. Several versions of this assembly can be loaded in one process.
 * SetFocusedUiElementOverride therefore uses reflection to give the same override to every loaded
 * copy that shares this name and public key token and is at or above MIN_PATCH_VERSION, and an
 * AssemblyLoad handler passes it on to copies loaded later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;

using _3S.ElreVia.PInvoke;

using System.Reflection;

namespace _3S.ElreVia.Utilities
{
    public static class UIHelper
    {
        /// <summary>
        /// Loaded copies older than this version never receive the override.
        /// </summary>
        internal static readonly Version MIN_PATCH_VERSION = new Version(3, 0, 24, 0);
        internal static readonly AssemblyName MY_ASSEMBLY_NAME = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
        /// <summary>
        /// Must stay declared after MY_ASSEMBLY_NAME, because static initializers run in text order
        /// and reading it earlier would find null.
        /// </summary>
        internal static readonly byte[] MY_KEY_TOKEN = MY_ASSEMBLY_NAME.GetPublicKeyToken();
        /// <summary>
        /// When set, GetFocusedUiElements in this copy uses it instead of the Win32 lookup.
        /// </summary>
        internal static Func<IEnumerable> OverriddenUiFocusGetter = null;
        /// <summary>
        /// Keeps the AssemblyLoad handler from being added twice; SetNewOverridingInstance also
        /// compares it with the flag each caller passes.
        /// </summary>
        private static bool AssemblyLoadFocusUiHandlerRegistered = false;

        [Obsolete("Use the new generic GetFocusedUiElements<T> or GetFirstFocusedUiElement<T> Method instead, which can be overloaded by OEMs for WPF based hosts.")]
        public static Control[] GetFocusedControls()
        {
            // Always takes the Win32 path and ignores any installed override.
            var focused = EnumerateFocusedWindowsFormsElements<Control>().ToArray();
            return focused;
        }

        public static bool IsShown(Control control)
        {
            if (null == control) { throw new ArgumentNullException("control"); }

            // A control counts as shown only if it and every ancestor have Visible set.
            while (null != control)
            {
                if (!control.Visible) { return false; }
                control = control.Parent;
            }

            return true;
        }

        public static void AssureFormIsVisibleOnScreen(Form form)
        {
            Rectangle formBounds = form.Bounds;
            Screen primScreen = null;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (null == primScreen)
                    primScreen = screen;

                // Any overlap with any screen leaves the form where it is; otherwise the form
                // moves to the first screen listed.
                if (formBounds.IntersectsWith(screen.Bounds))
                    return;
            }

            if (null != primScreen)
            {
                // The position comes from the screen's size only and is then clamped to its
                // top-left corner: an 800x600 form on a 1920x1080 screen at 0,0 goes to 560,240.
                int left = (primScreen.Bounds.Width - form.Width) / 2;
                int top  = (primScreen.Bounds.Height - form.Height) / 2;
                if (left < primScreen.Bounds.X)
                    left = primScreen.Bounds.X;

                if (top < primScreen.Bounds.Y)
                    top = primScreen.Bounds.Y;

                form.Location = new Point(left, top);
            }
        }

        public static IEnumerable<T> GetFocusedUiElements<T>()
            where T : class
        {
            if (OverriddenUiFocusGetter != null)
            {
                var getterResult = OverriddenUiFocusGetter.Invoke();
                // A null result gives an empty sequence; otherwise the items are filtered to T.
                return getterResult == null ? new T[0] : getterResult.OfType<T>();
            }
            return EnumerateFocusedWindowsFormsElements<T>();
        }

        public static T GetFirstFocusedUiElement<T>()
            where T : class
        {
            return GetFocusedUiElements<T>().FirstOrDefault();
        }

        /// <summary>
        /// Lazy: focus is read when enumeration starts, and matches come from the focused control
        /// outward through its ancestors.
        /// </summary>
        private static IEnumerable<T> EnumerateFocusedWindowsFormsElements<T>()
            where T : class
        {
            IntPtr focusedWindowsFormsHandle = User32.GetFocus();
            if (focusedWindowsFormsHandle != IntPtr.Zero)
            {
                // Falls back to the Control that contains the focused handle when that handle
                // belongs to no Control itself.
                Control focusedControl = Control.FromHandle(focusedWindowsFormsHandle) ?? Control.FromChildHandle(focusedWindowsFormsHandle);
                while (focusedControl != null)
                {
                    if (focusedControl is T)
                    {
                        yield return focusedControl as T;
                    }
                    focusedControl = focusedControl.Parent;
                }
            }
        }

        /// <summary>
        /// One can override the (unreliably and not covering e.g. Cef) focus detection via the Windows APIs.
        /// </summary>
        /// <param name="overridingInstance">A function that enumerates all focused WPF UI Controls and Windows Forms Controls.</param>
        public static void SetFocusedUiElementOverride(Func<IEnumerable> overridingInstance)
        {
            var currentAppDomain = AppDomain.CurrentDomain;
            // Registering first matters: the loop below reaches this copy too and passes true,
            // which SetNewOverridingInstance accepts only once the flag is set.
            if (!AssemblyLoadFocusUiHandlerRegistered)
            {
                currentAppDomain.AssemblyLoad += currentDomain_AssemblyLoad;
                AssemblyLoadFocusUiHandlerRegistered = true;
            }

            foreach (var assembly in currentAppDomain.GetAssemblies())
            {
                CheckFocusedUiOverrideForAssembly(assembly, overridingInstance);
            }
        }

        private static void currentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            // Copies loaded later get the override currently stored in this copy.
            CheckFocusedUiOverrideForAssembly(args.LoadedAssembly, OverriddenUiFocusGetter);
        }

        private static void CheckFocusedUiOverrideForAssembly(Assembly assembly, Func<IEnumerable> overridingInstance)
        {
            AssemblyName loadedAssemblyName = new AssemblyName(assembly.FullName);
            // Only copies that share the simple name, are at least MIN_PATCH_VERSION and have the
            // same public key token are updated.
            if (loadedAssemblyName.Name != MY_ASSEMBLY_NAME.Name || loadedAssemblyName.Version < MIN_PATCH_VERSION)
            {
                return;
            }
            var publicKeyToken = loadedAssemblyName.GetPublicKeyToken();
            if (!MY_KEY_TOKEN.SequenceEqual(publicKeyToken))
            {
                return;
            }

            if (assembly.ReflectionOnly) return;

            // True only for a copy whose version equals this one's.
            var bIsRequestedVersionLoaded = loadedAssemblyName.Version == MY_ASSEMBLY_NAME.Version;
            // WARNING: If someone renames the namespace or class, this code will SILENTLY fail!
            var myType = assembly.GetType(typeof(UIHelper).FullName);
            if (myType == null)
            {
                return;
            }
            var myNewOverridePropertySetter = myType.GetMethod(@"SetNewOverridingInstance", BindingFlags.NonPublic | BindingFlags.Static);
            if (myNewOverridePropertySetter == null || myNewOverridePropertySetter.GetParameters().Length != 2)
            {
                return;
            }
            myNewOverridePropertySetter.Invoke(null, new object[] { overridingInstance, bIsRequestedVersionLoaded });
        }

        internal static void SetNewOverridingInstance(Func<IEnumerable> overridingInstance, bool bDesiredHandlerState)
        {
            // For example, a copy of another version receives false and accepts the override only
            // if it never called SetFocusedUiElementOverride itself.
            if (bDesiredHandlerState != AssemblyLoadFocusUiHandlerRegistered)
            {
                // This case needs special handling:
                // It happens only if DIFFERENT assemblies with different patch release versions are loaded requesting to change the desired behavior.
                // Allow only the same state for all assembly patch level releases, so any late-loaded assembly which wants a different state will fail here.
                throw new InvalidOperationException("Someone called SetFocusedUiElementOverride on two different assembly versions!");
            }
            OverriddenUiFocusGetter = overridingInstance;
        }
    }
}
