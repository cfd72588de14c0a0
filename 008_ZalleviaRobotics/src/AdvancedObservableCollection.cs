/*
 * Extends ObservableCollection so that bulk add, bulk remove and clear produce one notification
 * instead of one per item, and so that each handler is called on the thread that owns it.
 * Subscriptions to both events are recorded in private handler lists, each under its own lock. The
 * raise methods walk these lists and route every call through a dispatch check that marshals to a
 * dispatcher when the handler's target is a WPF object on another thread. Bulk operations set
 * _suppressCollectionChanged, let the per-item base operations run silently, clear the flag and
 * then raise one multi-item event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Zallevia.Robotics
{
    /// <summary>
    /// Inofficial ObservableCollection favoring add-, remove- and refreshing-mechanisms.
    /// </summary>
    /// <typeparam name="T">any Typ.</typeparam>
    public class AdvancedObservableCollection<T> : ObservableCollection<T>
    {
        #region Fields
        
        /// <summary>
        /// Set only for the span of a bulk operation. While it is true, OnCollectionChanged drops
        /// the per-item events raised by the base class, so a combined event can be raised
        /// afterwards. It is a plain field and is not guarded by either lock.
        /// </summary>
        private bool _suppressCollectionChanged;
        /// <summary>
        /// Every subscribed CollectionChanged handler, in subscription order. The raise methods
        /// iterate this list instead of invoking a multicast delegate, so each handler can be
        /// dispatched on its own. The list is protected so derived types can read it.
        /// </summary>
        protected readonly IList<NotifyCollectionChangedEventHandler> _collectionChangedHandlers =
            new List<NotifyCollectionChangedEventHandler>();
        private readonly IList<PropertyChangedEventHandler> _propertyChangedHandlers = 
            new List<PropertyChangedEventHandler>();
        /// <summary>
        /// Separate locks for the two handler lists, so subscribing to one event never waits on a
        /// raise of the other.
        /// </summary>
        private readonly object _collectionChangedLock = new object();
        private readonly object _propertyChangedLock = new object();

        #endregion

        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the AdvancedObservableCollection class.
        /// </summary>
        public AdvancedObservableCollection() { }

        /// <summary>
        /// Initializes a new instance of the AdvancedObservableCollection class that contains elements copied 
        /// from the specified collection.
        /// </summary>
        /// <param name="collection">The collection from which the elements are copied.</param>
        /// <exception cref="T:System.ArgumentNullException">The collection parameter cannot be null.</exception>
        public AdvancedObservableCollection(IEnumerable<T> collection) : base(collection) { }

        /// <summary>
        /// Initializes a new instance of the AdvancedObservableCollection class
        /// that contains elements copied from the specified list.
        /// </summary>
        /// <param name="list">The list from which the elements are copied.</param>
        /// <exception cref="T:System.ArgumentNullException">The list parameter cannot be null.</exception>
        public AdvancedObservableCollection(List<T> list) : base(list) { }
        
        #endregion

        #region Properties

        /// <summary>
        /// Handling access to the _collectionChangedHandlers field to be thread-save.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged
        {
            // Adding to the list and to the base event under the same lock keeps both
            // registrations in step. A handler added twice appears twice and is called twice.
            add
            {
                lock (_collectionChangedLock)
                {
                    _collectionChangedHandlers.Add(value);
                    base.CollectionChanged += value;
                }
            }
            remove
            {
                lock (_collectionChangedLock)
                {
                    // List.Remove drops only the first matching entry, so a handler that was added
                    // twice needs two removals.
                    _collectionChangedHandlers.Remove(value);
                    base.CollectionChanged -= value;
                }
            }
        }

        /// <summary>
        /// Handling access to the _propertyChangedHandlers field to be thread-save.
        /// </summary>
        protected override event PropertyChangedEventHandler PropertyChanged
        {
            // ObservableCollection exposes INotifyPropertyChanged.PropertyChanged by forwarding to
            // this protected event, so bindings that subscribe through the interface also end up
            // in this list.
            add
            {
                lock (_propertyChangedLock)
                {
                    _propertyChangedHandlers.Add(value);
                    base.PropertyChanged += value;
                }
            }
            remove
            {
                lock (_propertyChangedLock)
                {
                    _propertyChangedHandlers.Remove(value);
                    base.PropertyChanged -= value;
                }
            }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Clears all items.
        /// </summary>
        protected override void ClearItems()
        {
            // An empty collection returns early and raises no notification at all.
            if (Count == 0) return;
            
            // The items are copied before clearing so the single Remove event can still list them
            // after the base clear has emptied the collection.
            var items = new List<T>(this);
            // The base clear raises its own Reset. The flag makes OnCollectionChanged swallow it,
            // so subscribers see only the Remove event below, or a Reset if they are collection
            // views.
            _suppressCollectionChanged = true;
            base.ClearItems();
            _suppressCollectionChanged = false;
                
            OnCollectionChangedMultiItem(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Remove, items));
        }
 
        /// <summary>
        /// Raises the CollectionChanged event with the provided arguments.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // BlockReentrancy makes the base class reject changes made to the collection from
            // inside a handler while the event is being delivered.
            using (BlockReentrancy())
            {
                if (_suppressCollectionChanged) return;
                
                NotifyCollectionChangedEventHandler[] handlers;
                lock (_collectionChangedLock)
                {
                    // Handlers run on a copy taken under the lock and after the lock is released,
                    // so subscribing or unsubscribing during delivery neither waits nor breaks the loop.
                    handlers = _collectionChangedHandlers.ToArray();
                }
                foreach (var handler in handlers)
                {
                    RaiseCollectionChangedThreadSafe(handler, e);
                }
            }
        }
        
        /// <summary>
        /// Raises the PropertyChanged event with the provided arguments.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler[] handlers;
            lock (_propertyChangedLock)
            {
                handlers = _propertyChangedHandlers.ToArray();
            }
            foreach (var handler in handlers)
            {
                // Same dispatch rule as RaiseCollectionChangedThreadSafe. A handler whose
                // target is a DispatcherObject the calling thread cannot access runs
                // synchronously on that object's dispatcher at DataBind priority; any other
                // handler runs on the calling thread.
                if (handler.Target is DispatcherObject dispatchObject && !dispatchObject.CheckAccess())
                    dispatchObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, e);
                else
                    handler(this, e);
            }
        }

        /// <summary>
        /// Raises the CollectionChanged event with the provided arguments.
        /// Wrapped around global SuppressCollectionChanged.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        protected virtual void OnCollectionChangedMultiItem(NotifyCollectionChangedEventArgs e)
        {
            // Unlike OnCollectionChanged, this method does not check _suppressCollectionChanged,
            // so it delivers even if the flag is still set.
            using (BlockReentrancy())
            {
                NotifyCollectionChangedEventHandler[] handlers;
                lock (_collectionChangedLock)
                {
                    handlers = _collectionChangedHandlers.ToArray();
                }
                foreach (var handler in handlers)
                {
                    //special handling for CollectionViews since they do not support multiple items
                    var arg = handler.Target is System.ComponentModel.ICollectionView
                        ? new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset)
                        : e;
                    // Example: a bulk add of three items reaches ordinary handlers as one Add
                    // event with three NewItems. A handler whose target is a collection view
                    // receives a Reset instead and re-reads the whole collection.
                    RaiseCollectionChangedThreadSafe(handler, arg);
                }
            }
        }

        /// <summary>
        /// Raises the CollectionChanged event with the provided arguments.
        /// Thread-save.
        /// </summary>
        /// <param name="e">Arguments of the event being raised.</param>
        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Same loop as OnCollectionChanged but without the suppression check. Replace uses it,
            // so its event is raised whatever the flag says.
            using (BlockReentrancy())
            {
                NotifyCollectionChangedEventHandler[] handlers;
                lock (_collectionChangedLock)
                {
                    handlers = _collectionChangedHandlers.ToArray();
                }
                foreach (var handler in handlers)
                {
                    RaiseCollectionChangedThreadSafe(handler, e);
                }
            }
        }

        /// <summary>
        /// Raises the CollectionChanged event with the provided arguments with thread-safety.
        /// </summary>
        /// <param name="handler">NotifyCollectionChangedEventHandlers</param>
        /// <param name="e">Arguments of the event being raised.</param>
        private void RaiseCollectionChangedThreadSafe(NotifyCollectionChangedEventHandler handler, 
            NotifyCollectionChangedEventArgs e)
        {
            // Dispatcher.Invoke blocks the caller until the handler has run on the owning thread,
            // which keeps events in order. A static handler has a null Target and is always called
            // directly.
            if (handler.Target is DispatcherObject dispatchObject && !dispatchObject.CheckAccess())
                dispatchObject.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, e);
            else
                handler(this, e);
        }
        
        #region Add-/Remove-/ReplaceMethods

        /// <summary>
        /// Adds the elements of the specified collection to the end of the AdvancedObservableCollection
        /// </summary>
        /// <param name="collectionToAdd">The collection whose elements should be added to the end of the
        /// AdvancedObservableCollection. The collection itself cannot be null, 
        /// but it can contain elements that are null, if type T is a reference type</param>
        /// <exception cref="InvalidOperationException">If collectionToAdd is this collection in itself</exception>
        public void Add(IEnumerable<T> collectionToAdd)
        {
            //Kind of a safeguard here
            if (Equals(this, collectionToAdd)) 
                //Since operating directly on this collection might throw exceptions we have to copy the elements
                throw new InvalidOperationException("Adding a collection to itself would result in " +
                                                    "iterating over a collection as it is being modified.");
            // Copying the input first means it is enumerated only once. A null argument throws
            // here, before the collection changes.
            var items = collectionToAdd.ToList();
            //if collectionToAdd is empty, the RaiseCollectionChanged event will be raised for no reason
            if (items.Count == 0) return;
            
            // Each Add(item) goes through the base insert path, whose CollectionChanged is dropped
            // by the flag. The base Count and indexer PropertyChanged notifications are not
            // suppressed and still arrive once per item.
            _suppressCollectionChanged = true;
            try
            {
                foreach (var item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                _suppressCollectionChanged = false;
            }
            // The event carries the copied list, so subscribers see the new items in input order.
            OnCollectionChangedMultiItem(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Add, items));
        }
        
        /// <summary>
        /// Removes all elements belonging to the specified collection from the AdvancedObservableCollection.
        /// </summary>
        /// <param name="collectionToRemove">The collection whose elements should be removed from the
        /// AdvancedObservableCollection. The collection itself cannot be null, 
        /// but it can contain elements that are null, if type T is a reference type</param>
        public void Remove(IEnumerable<T> collectionToRemove)
        {
            //Kind of a safeguard here
            if (Equals(this, collectionToRemove)) 
                //Since operating directly on this collection might throw exceptions we have to copy the elements
                throw new InvalidOperationException("Removing a collection from itself would result in " +
                                                    "iterating over a collection as it is being modified.");
            // As in Add, the input is copied, so it is enumerated only once and the per-item
            // removals do not disturb it.
            var items = collectionToRemove.ToList();
            //if collectionToRemove is empty, the RaiseCollectionChanged event will be raised for no reason
            if (items.Count == 0) return;
            
            var removed = new List<T>();
            _suppressCollectionChanged = true;
            foreach (var item in items)
            {
                // Each call removes only the first equal element, so duplicates in the input
                // remove one occurrence per entry. Example: removing [a, a] from [a, b, a] leaves
                // [b].
                if (Remove(item)) removed.Add(item);
            }
            _suppressCollectionChanged = false;
            if (removed.Count == 0) return;
            // One Remove event, holding the items actually removed and no index, is raised for
            // the whole batch.
            OnCollectionChangedMultiItem(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Remove, removed));
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The index of the element to replace.</param>
        /// <param name="toReplace">The new value for the element at the specified index.</param>
        public void Replace(int index, T toReplace)
        {
            // Valid indexes run from 0 to Count-1. With three items, index 3 or -1 throws before
            // anything changes.
            if (index >= Items.Count || index < 0) 
                throw new IndexOutOfRangeException();
            
            _suppressCollectionChanged = true;
            var toRemove = Items[index];
            // Writing to Items, the inner list, bypasses SetItem, so the base class raises nothing
            // here and the Replace event below is the only notification.
            Items[index] = toReplace;
            _suppressCollectionChanged = false;
            // The event carries the new item, the old item and the index, which lets a bound view
            // update that single row.
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Replace, toReplace, toRemove, index));
        }
        #endregion
        #endregion
    }
}
