/*
 * Keeps a singly linked list of listeners and holds each listener's target through a
 * WeakReference, so subscribing does not keep the target alive. Each node stores a MethodInfo and
 * an optional weak target. Combine and Remove return the head, which the caller must store back.
 * Invoke and InvokeSafe walk the list and call each method by reflection with the same arguments,
 * dropping nodes whose targets have been collected.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace _3S.ElreVia.Utilities
{
    /// <summary>
    /// A variant of MulticastDelegate that contains links to a number of weak references,
    /// instead of links to a number of delegates
    /// </summary>
    /// <remarks>
    /// You cannot directly add WeakMulticastDelegates together, and you cannot directly get the underlying
    /// invocation lists; because if you had a hold of them again forever, then they would not be collectable...
    /// Note that it's the caller's problem to invoke the listeners in a thread-safe manner
    /// </remarks>
    public class WeakMulticastDelegate
    {
        /// <summary>
        /// Null for static methods; otherwise a weak link to the listener instance.
        /// </summary>
        private WeakReference _wr;
        private MethodInfo _method;
        /// <summary>
        /// Link to the next node in invocation order; null ends the list.
        /// </summary>
        private WeakMulticastDelegate _previous;

        public WeakMulticastDelegate(Delegate dlgt)
        {
            if (null == dlgt) { throw new ArgumentNullException("dlgt"); }

            // Static methods have no target, so _wr stays null and the method is later invoked
            // with a null instance.
            if (null != dlgt.Target)
                _wr = new WeakReference(dlgt.Target);

            _method = dlgt.Method;
        }

        /// <summary>
        /// Returns the head the caller must keep; a null list starts a new one-node list.
        /// </summary>
        public static WeakMulticastDelegate Combine(WeakMulticastDelegate dlgt1, Delegate dlgt2)
        {
            if (null == dlgt2) { return null; }

            if (null == dlgt1)
                return new WeakMulticastDelegate(dlgt2);

            return dlgt1.Combine(dlgt2);
        }

        public static WeakMulticastDelegate CombineUnique(WeakMulticastDelegate dlgt1, Delegate dlgt2)
        {
            if (null == dlgt2) { return null; }

            if (null == dlgt1)
                return new WeakMulticastDelegate(dlgt2);

            return dlgt1.CombineUnique(dlgt2);
        }

        private WeakMulticastDelegate Combine(Delegate dlgt)
        {
            WeakMulticastDelegate newMulticast = new WeakMulticastDelegate(dlgt);
            // New nodes go right after the head: adding A, then B, then C gives the invocation
            // order A, C, B.
            newMulticast._previous = _previous;
            _previous = newMulticast;
            return this;
        }

        private WeakMulticastDelegate CombineUnique(Delegate dlgt)
        {
            return Combine(dlgt);
        }

        public static WeakMulticastDelegate Remove(WeakMulticastDelegate dlgt1, Delegate dlgt2)
        {
            if (null == dlgt1 || null == dlgt2) { return null; }

            return dlgt1.Remove(dlgt2);
        }

        /// <summary>
        /// Combine for event accessors: the new head is stored back into dlgt1.
        /// </summary>
        public static void Combine(ref WeakMulticastDelegate dlgt1, Delegate dlgt2)
        {
            dlgt1 = Combine(dlgt1, dlgt2);
        }

        /// <summary>
        /// Remove for event accessors: the new head is stored back into dlgt1.
        /// </summary>
        public static void Remove(ref WeakMulticastDelegate dlgt1, Delegate dlgt2)
        {
            dlgt1 = Remove(dlgt1, dlgt2);
        }

        private WeakMulticastDelegate Remove(Delegate dlgt)
        {
            // Special case to take care of "no target"
            if (null == this._wr)
            {
                // if both target are null then just compare methods!
                if (null == dlgt.Target)
                {
                    // A matching head is dropped by returning its successor as the new head.
                    if (this._method == dlgt.Method)
                        return this._previous;
                }
            }
            else
            {
                // We know, that we _do_ have a weak target
                if (null != dlgt.Target)
                {
                    object safeTarget = GetSafeTarget(this._wr);
                    // Targets compare by reference, and only while the weak target is still alive.
                    if ((null != safeTarget) && (safeTarget == dlgt.Target) && (this._method == dlgt.Method))
                        return this._previous;
                }
            }

            // Otherwise the rest of the list is walked and only the first matching node is
            // unlinked; the head stays and is returned.
            WeakMulticastDelegate currentNode = this._previous;
            WeakMulticastDelegate predNode = this;

            while (null != currentNode)
            {
                if ((null != currentNode._wr) && (null != dlgt.Target))
                {
                    object safeTarget = GetSafeTarget(currentNode._wr);
                    if ((null != safeTarget) && (safeTarget == dlgt.Target) && (currentNode._method == dlgt.Method))
                    {
                        predNode._previous = currentNode._previous;
                        break;
                    }
                }
                else
                {
                    if (currentNode._method == dlgt.Method)
                    {
                        predNode._previous = currentNode._previous;
                        break;
                    }
                }

                predNode = currentNode;
                currentNode = currentNode._previous;
            }
            return this;
        }

        /// <summary>
        /// Calls every live listener in list order; the first listener exception stops the walk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Invoke(params object[] args)
        {
            try
            {
                WeakMulticastDelegate node = this;
                WeakMulticastDelegate predNode = null;

                while (null != node)
                {
                    if (null != node._wr)
                    {
                        // A dead target is unlinked from its predecessor without advancing
                        // predNode; the head has no predecessor, so a dead head is skipped but
                        // kept.
                        if (node._wr.IsAlive)
                        {
                            object safeTarget = GetSafeTarget(node._wr);
                            // The target can be collected after IsAlive, so the single read is
                            // checked again before the call.
                            if (null != safeTarget)
                                node._method.Invoke(safeTarget, args);
                        }
                        else // prune nodes
                        {
                            if (null != predNode)
                            {
                                predNode._previous = node._previous;
                                node = node._previous;
                                continue;
                            }
                        }
                    }
                    else
                    {
                        node._method.Invoke(null, args);
                    }
                    predNode = node;
                    node = node._previous;
                }
            }
            catch (TargetInvocationException targetEx)
            {
                // MethodInfo.Invoke wraps listener exceptions; rethrowing the inner one through
                // ExceptionDispatchInfo keeps its original stack trace for the caller.
                if (null != targetEx.InnerException)
                    ExceptionDispatchInfo.Capture(targetEx.InnerException).Throw();
                else
                    throw;
            }
        }

        /// <summary>
        /// Same walk and pruning as Invoke, but each listener failure is written to the console and
        /// the remaining listeners still run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeSafe(params object[] args)
        {
            WeakMulticastDelegate node = this;
            WeakMulticastDelegate predNode = null;
            while (null != node)
            {
                if (null != node._wr)
                {
                    if (node._wr.IsAlive)
                    {
                        object safeTarget = GetSafeTarget(node._wr);
                        if (null != safeTarget)
                        {
                            try
                            {
                                node._method.Invoke(safeTarget, args);
                            }
                            catch (Exception ex)
                            {
                                // Exceptions here arrive wrapped in TargetInvocationException, so
                                // the printed text shows the wrapper around the listener's
                                // exception.
                                System.Console.WriteLine(ex);
                            }
                        }
                    }
                    else // prune nodes
                    {
                        if (null != predNode)
                        {
                            predNode._previous = node._previous;
                            node = node._previous;
                            continue;
                        }
                    }
                }
                else
                {
                    try
                    {
                        node._method.Invoke(null, args);
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex);
                    }
                }

                predNode = node;
                node = node._previous;
            }
        }

        // To support multithreaded events we must access wr.Target only once per
        // invocation, since it may turn to null at any time.
        // This method forces a single access and needs to be preferred over
        // wr.Target as long as WeakMulticastDelegate isn't fully thread-safe
        private static object GetSafeTarget(WeakReference wr)
        {
            try
            {
                // A null reference yields null, the same as a collected target.
                return wr?.Target;
            }
            catch (InvalidOperationException)
            {
                // Target of wr is invalid, return null as if it has been GCed
                return null;
            }
        }
    }
}
