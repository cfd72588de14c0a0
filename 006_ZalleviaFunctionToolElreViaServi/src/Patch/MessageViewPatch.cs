/*
 * Patches the message view plugin with Harmony so that message categories are not added twice and
 * every stored category gets a control once the view loads. ApplyPatch finds the plugin types by
 * name and attaches three hooks: a prefix on the collection's OnCategoryAdded, a postfix on the
 * view's OnLoad and a prefix on its OnHandleDestroyed. The nested wrappers reach private fields
 * and methods of those plugin objects by reflection. The OnLoad postfix replays categories through
 * the collection's own OnCategoryAdded, where the prefix skips any that are already mapped.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Zallevia.ToolSuite.SDK;
using HarmonyLib;

namespace Zallevia.FunctionTool.ElreViaService.Patch
{
    internal class MessageViewPatch : Patch
    {
        private static readonly Log _logger = new Log(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Looks up the plugin types at run time, since no compile-time reference to them is used,
        /// and hands each target and hook method to the base class ApplyPatch.
        /// </summary>
        internal static void ApplyPatch(Harmony patchManager)
        {
            var msgCatCol = GetAssemblyByName("MessageView.plugin")
                ?.GetType("_3S.ElreVia.MessageView.MessageCategoryControlCollection");

            // The collection type and the view type come from the same assembly, so a missing
            // collection type returns here before any of the three patches is applied; the version
            // falls back to "?" when no install info is available.
            if (msgCatCol is null)
            {
                var version = ElreVia.Singleton.GetInstance<Zallevia.ToolSuite.SDK.ElreVia.ElreviaInstallInfo>()?.DisplayVersion.ToString() ?? "?";
                _logger.Info($"No need to patch MessageCategoryControlCollection (type not available in linked ELREVIA V{version})");
                return;
            }

            // The hook is passed as a prefix, so it can veto the original call by returning false.
            ApplyPatch(patchManager, originalMethod: msgCatCol.GetMethod("OnCategoryAdded", BindingFlags.NonPublic | BindingFlags.Instance),
                preFixMethod: typeof(MessageViewPatch).GetMethod(nameof(OnCategoryAdded), BindingFlags.Static | BindingFlags.NonPublic));

            var msgView = GetAssemblyByName("MessageView.plugin")
                ?.GetType("_3S.ElreVia.MessageView.MessageView");

            // If the view type or its OnLoad is not found, msgView?.GetMethod yields null and the
            // base ApplyPatch only logs a warning.
            ApplyPatch(patchManager, originalMethod: msgView?.GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance),
                preFixMethod: null,
                postFixMethod: typeof(MessageViewPatch).GetMethod(nameof(OnLoad), BindingFlags.Static | BindingFlags.NonPublic));

            ApplyPatch(patchManager, originalMethod: msgView?.GetMethod("OnHandleDestroyed", BindingFlags.NonPublic | BindingFlags.Instance),
                preFixMethod: typeof(MessageViewPatch).GetMethod(nameof(OnHandleDestroyed), BindingFlags.Static | BindingFlags.NonPublic));
        }

        /// <summary>
        /// Gives typed access to the private _msgCatControls field of a message view instance.
        /// </summary>
        class MessageViewWrapper : ReflectBase<object>
        {
            // --- Fields

            private readonly MessageCategoryControlCollectionWrapper _msgCatControls;

            // --- Ctor/dtor

            public MessageViewWrapper(object obj)
                : base(obj)
            {
                // A failure to read the field is logged through SafeInvoke instead of being thrown
                // out of the constructor.
                _msgCatControls = InvokeHelper.SafeInvoke(
                    () => new MessageCategoryControlCollectionWrapper(GetFieldValue("_msgCatControls")),
                    ex => _logger.Error(ex)).Value;
            }

            // --- Properties

            public MessageCategoryControlCollectionWrapper MsgCatControls => _msgCatControls;
        }

        /// <summary>
        /// Wraps the category collection; it caches the _categoryToControl dictionary and the
        /// reflected OnCategoryAdded method and MaySwitchCategory field once per wrapper.
        /// </summary>
        class MessageCategoryControlCollectionWrapper : ReflectBase<object>
        {
            // --- Fields

            private readonly IDictionary _categoryToControl;
            private readonly MethodInfo _onCategoryAdded;
            private readonly FieldInfo _maySwitchCategory;

            // --- Ctor/dtor

            public MessageCategoryControlCollectionWrapper(object obj)
                : base(obj)
            {
                _categoryToControl = InvokeHelper.SafeInvoke(
                    () => (IDictionary)GetFieldValue("_categoryToControl"),
                    ex => _logger.Error(ex)).Value;
                _onCategoryAdded = InvokeHelper.SafeInvoke(
                    () => ObjTypeInfo.GetDeclaredMethod("OnCategoryAdded"),
                    ex => _logger.Error(ex)).Value;
                _maySwitchCategory = InvokeHelper.SafeInvoke(
                    () => ObjTypeInfo.GetDeclaredField("MaySwitchCategory"),
                    ex => _logger.Error(ex)).Value;
            }

            // --- Properties

            public IDictionary CategoryToControl => _categoryToControl;

            /// <summary>
            /// Both accessors do nothing, and the getter yields null, when the MaySwitchCategory
            /// field was not found.
            /// </summary>
            public object MaySwitchCategory
            {
                get => _maySwitchCategory?.GetValue(Obj);
                set => _maySwitchCategory?.SetValue(Obj, value);
            }

            // --- Methods

            public void OnCategoryAdded(_3S.ElreVia.Core.Messages.IMessageCategory category) =>
                _onCategoryAdded?.Invoke(Obj, new object[] { category });
        }

        /// <summary>
        /// Harmony passes the patched collection as __instance and the category argument as __0.
        /// Returning true lets the original add the category; returning false skips it, which
        /// happens only when the dictionary exists and already has that category as a key. A
        /// missing dictionary falls through to the original.
        /// </summary>
        private static bool OnCategoryAdded(object __instance, _3S.ElreVia.Core.Messages.IMessageCategory __0)
        {
            MessageCategoryControlCollectionWrapper mccc = new MessageCategoryControlCollectionWrapper(__instance);

            var categoryToControl = mccc.CategoryToControl;
            if (categoryToControl is null || !categoryToControl.Contains(__0))
                return true;

            return false;
        }

        /// <summary>
        /// Runs after the original OnLoad and feeds every category in the message storage into the
        /// collection. Categories that the view already added are then rejected by the
        /// OnCategoryAdded prefix, so each category ends up with one control.
        /// </summary>
        private static void OnLoad(object __instance)
        {
            MessageViewWrapper messageView = new MessageViewWrapper(__instance);

            MessageCategoryControlCollectionWrapper mccc = messageView.MsgCatControls;
            if (mccc is null)
                return;

            foreach (var category in APEnvironment.MessageStorage.Categories)
                mccc.OnCategoryAdded(category);
        }

        /// <summary>
        /// Clears MaySwitchCategory before the original handler runs; it always returns true, so
        /// the original still executes afterwards.
        /// </summary>
        private static bool OnHandleDestroyed(object __instance)
        {
            MessageViewWrapper messageView = new MessageViewWrapper(__instance);
            MessageCategoryControlCollectionWrapper mccc = messageView.MsgCatControls;
            if (mccc != null)
                mccc.MaySwitchCategory = null;

            return true;
        }
    }
}
