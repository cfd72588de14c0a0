using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace DeviceTools.Tests
{
    /// <summary>An object of interface T whose calls the given function answers by method (null or default where it gives nothing).</summary>
    internal class Fake<T> : RealProxy
    {
        private readonly Func<MethodInfo, object[], object> _answer;

        private Fake(Func<MethodInfo, object[], object> answer) : base(typeof(T)) => _answer = answer;

        public static T Of(Func<MethodInfo, object[], object> answer = null) => (T)new Fake<T>(answer).GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            var result = _answer?.Invoke(method, call.Args);
            if (method.ReturnType == typeof(void))
                result = null;
            else if (result == null && method.ReturnType.IsValueType)
                result = Activator.CreateInstance(method.ReturnType);
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
