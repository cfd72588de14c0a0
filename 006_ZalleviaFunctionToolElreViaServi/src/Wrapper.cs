using System;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Base of the contract wrappers around an IDE object.
    /// </summary>
    public abstract class Wrapper<T>
    {
        protected Wrapper(T innerObject)
        {
            InnerObject = innerObject;
        }

        public T InnerObject { get; protected set; }

        protected Exception OperationNotSupported(string operation)
        {
            return new NotSupportedException($"{GetType().Name}.{operation}() is not supported by {InnerObject?.GetType().Name ?? "null"}.");
        }
    }
}
