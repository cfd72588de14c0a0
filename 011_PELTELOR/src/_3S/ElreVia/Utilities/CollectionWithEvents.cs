/*
 * Adds events to every change hook of CollectionBase, so subscribers are told before and after
 * each clear, insert, remove and set, and at each validation. Each event keeps its handlers in a
 * WeakMulticastDelegate field. Adding and removing handlers goes through CombineUnique and Remove,
 * and each hook calls the base hook before it invokes the field. Handlers get their arguments as
 * an object array whose first element is the collection itself. Clearing and Cleared share one
 * snapshot of the items, made in OnClear and dropped after OnClearComplete, because by the
 * after-hook CollectionBase has already emptied the list.
 */
namespace _3S.ElreVia.Utilities
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;

    public class CollectionWithEvents : CollectionBase
    {
        //	Keep an array of changed items. We need to send copies of the 
        //	original items out to the event delegates. If we have items that
        //	are classes, we can't make copies by value so we need to keep a 
        //	copy of the original item.
        private object[] _items = null;

        #region Delegates, events, and their overrides

        /// <summary>
        /// Handlers get the collection and a copy of its items, taken before the list is emptied.
        /// </summary>
        public event ClearingEventHandler Clearing
        {
            add
            {
                _ehClearing = WeakMulticastDelegate.CombineUnique(_ehClearing, value);
            }
            remove
            {
                _ehClearing = WeakMulticastDelegate.Remove(_ehClearing, value);
            }
        }

        protected override void OnClear()
        {
            base.OnClear();
            // The copy has to be made here. CollectionBase empties InnerList between OnClear and
            // OnClearComplete, so this is the last point where the items can be read. A collection
            // of 3 items gives a 3-element array, and an empty collection gives a 0-length array.
            _items = new object[InnerList.Count];
            InnerList.CopyTo(_items);
            if (_ehClearing != null)
            {
                // The arguments go in an object array in handler order: the collection, then the
                // snapshot.
                _ehClearing.Invoke(new Object[] { this, _items });
            }
        }

        public event ClearedEventHandler Cleared
        {
            add
            {
                _ehCleared = WeakMulticastDelegate.CombineUnique(_ehCleared, value);
            }
            remove
            {
                _ehCleared = WeakMulticastDelegate.Remove(_ehCleared, value);
            }
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            if (_ehCleared != null)
            {
                // Cleared handlers get the same array instance that Clearing handlers got. They
                // can still see the removed items even though the list is now empty.
                _ehCleared.Invoke(new Object[] { this, _items });
            }
            // Clearing the field means the collection keeps no references to the removed items
            // once the clear is finished.
            _items = null;
        }

        public event InsertingEventHandler Inserting
        {
            add
            {
                _ehInserting = WeakMulticastDelegate.CombineUnique(_ehInserting, value);
            }
            remove
            {
                _ehInserting = WeakMulticastDelegate.Remove(_ehInserting, value);
            }
        }

        /// <summary>
        /// Runs before the item is placed. In CollectionBase, an exception thrown by an Inserting
        /// handler stops the insert, and the list stays unchanged.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            base.OnInsert(index, value);
            if (_ehInserting != null)
            {
                _ehInserting.Invoke(new Object[] { this, index, value });
            }
        }

        public event InsertedEventHandler Inserted
        {
            add
            {
                _ehInserted = WeakMulticastDelegate.CombineUnique(_ehInserted, value);
            }
            remove
            {
                _ehInserted = WeakMulticastDelegate.Remove(_ehInserted, value);
            }
        }

        /// <summary>
        /// Runs after the item is in the list. If an Inserted handler throws, CollectionBase
        /// removes the item again before passing the exception on.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            if (_ehInserted != null)
            {
                _ehInserted.Invoke(new Object[] { this, index, value });
            }
        }

        public event RemovingEventHandler Removing
        {
            add
            {
                _ehRemoving = WeakMulticastDelegate.CombineUnique(_ehRemoving, value);
            }
            remove
            {
                _ehRemoving = WeakMulticastDelegate.Remove(_ehRemoving, value);
            }
        }

        /// <summary>
        /// Runs while the item is still at index. A Removing handler that throws leaves the item in
        /// place.
        /// </summary>
        protected override void OnRemove(int index, object value)
        {
            base.OnRemove(index, value);
            if (_ehRemoving != null)
            {
                _ehRemoving.Invoke(new Object[] { this, index, value });
            }
        }

        public event RemovedEventHandler Removed
        {
            add
            {
                _ehRemoved = WeakMulticastDelegate.CombineUnique(_ehRemoved, value);
            }
            remove
            {
                _ehRemoved = WeakMulticastDelegate.Remove(_ehRemoved, value);
            }
        }

        /// <summary>
        /// CollectionBase puts the item back at index if a Removed handler throws.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            if (_ehRemoved != null)
            {
                _ehRemoved.Invoke(new Object[] { this, index, value });
            }
        }

        public event SettingEventHandler Setting
        {
            add
            {
                _ehSetting = WeakMulticastDelegate.CombineUnique(_ehSetting, value);
            }
            remove
            {
                _ehSetting = WeakMulticastDelegate.Remove(_ehSetting, value);
            }
        }

        /// <summary>
        /// Setting handlers get both the current value and the value about to replace it, so they
        /// can compare the two or refuse the change by throwing.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            base.OnSet(index, oldValue, newValue);
            if (_ehSetting != null)
            {
                _ehSetting.Invoke(new Object[] { this, index, oldValue, newValue });
            }
        }

        public event SetEventHandler Set
        {
            add
            {
                _ehSet = WeakMulticastDelegate.CombineUnique(_ehSet, value);
            }
            remove
            {
                _ehSet = WeakMulticastDelegate.Remove(_ehSet, value);
            }
        }

        /// <summary>
        /// CollectionBase restores oldValue at index if a Set handler throws.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            if (_ehSet != null)
            {
                _ehSet.Invoke(new Object[] { this, index, oldValue, newValue });
            }
        }

        public event ValidateEventHandler Validate
        {
            add
            {
                _ehValidate = WeakMulticastDelegate.CombineUnique(_ehValidate, value);
            }
            remove
            {
                _ehValidate = WeakMulticastDelegate.Remove(_ehValidate, value);
            }
        }

        /// <summary>
        /// CollectionBase calls this before each insert, remove and set. base.OnValidate throws on
        /// a null value, so Validate handlers never see null, and a handler can reject a value by
        /// throwing.
        /// </summary>
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);
            if (_ehValidate != null)
            {
                _ehValidate.Invoke(new Object[] { this, value });
            }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Each field stays null until its first handler is added, which is why every hook checks
        /// for null before invoking.
        /// </summary>
        private WeakMulticastDelegate _ehClearing;
        private WeakMulticastDelegate _ehCleared;
        private WeakMulticastDelegate _ehInserting;
        private WeakMulticastDelegate _ehInserted;
        private WeakMulticastDelegate _ehRemoving;
        private WeakMulticastDelegate _ehRemoved;
        private WeakMulticastDelegate _ehSetting;
        private WeakMulticastDelegate _ehSet;
        private WeakMulticastDelegate _ehValidate;
        #endregion
    }
}
