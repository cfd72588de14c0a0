/*
 * Wraps platform IObject instances in contract ICdsObject objects. ObjectFactory.Wrap picks the
 * wrapper: device objects get DeviceObject, every other object the generic Object wrapper.
 * Object<TObject> adds shared behavior: finishing a modification through the object manager,
 * listing interface names, and type tests against the wrapper itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal static class ObjectFactory
    {
        public static ICdsDeviceObject Wrap(this IDeviceObject deviceObject)
        {
            return new DeviceObject(deviceObject);
        }

        public static ICdsObject Wrap(this IObject obj)
        {
            // The IDeviceObject case must stay before the discard pattern, or device objects would
            // get the plain wrapper.
            return obj switch
            {
                IDeviceObject deviceObject => Wrap(deviceObject),
                _ => new Object(obj)
            };
        }
    }

    internal abstract class Object<TObject> : Wrapper<TObject>, ICdsObject
        where TObject : IObject
    {
        protected Object(TObject obj) : base(obj)
        {
        }

        public void FinishModification(bool commitChanges)
        {
            // Runs inside ElreVia.Singleton.Invoke, logs, then passes the inner object's
            // MetaObject to SetObject with commitChanges as given.
            ElreVia.Singleton.Invoke(() =>
            {
                _logger.Debug(() => $"Object '{InnerObject.MetaObject.ObjectGuid}': FinishModification({commitChanges})");

                APEnvironment.ObjectMgr.SetObject(InnerObject.MetaObject, commitChanges, null);
            });
        }

        public virtual IEnumerable<string> GetInterfaces(string filter = null)
        {
            // Uses the wrapper's runtime type, so the names are the wrapper's interfaces, not
            // those of the inner object.
            return GetInterfaces(GetType(), filter);
        }

        public static IEnumerable<string> GetInterfaces(Type type, string filter = null)
        {
            // A null or empty filter lists every interface; otherwise only those whose FullName
            // contains the filter, case-sensitive, with a null FullName skipped.
            return string.IsNullOrEmpty(filter)
                ? type.FindInterfaces((t, criteria) => true, null).Select(t => t.FullName)
                : type.FindInterfaces((t, criteria) => t.FullName?.Contains(filter) ?? false, null).Select(t => t.FullName);
        }

        /// <summary>
        /// Tests the wrapper, not InnerObject; As likewise casts the wrapper and returns null on
        /// mismatch.
        /// </summary>
        public virtual bool Is<T>() where T : class
        {
            return this is T;
        }

        public virtual T As<T>() where T : class
        {
            return this as T;
        }

        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);
    }

    internal class Object : Object<IObject>
    {
        public Object(IObject obj) : base(obj)
        {
        }
    }
}
