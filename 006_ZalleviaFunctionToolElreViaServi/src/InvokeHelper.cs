/*
 * Wraps delegates in RemotingHelper.SafeInvoke calls and turns a reported exception into a Result
 * or ResultVoid that carries message and stack trace text. Each overload captures the exception in
 * a local from the handler callback and forwards it to the optional exceptionAction. The result is
 * built after the call returns, and finallyAction is passed through untouched. The async overloads
 * leave OperationCanceledException out.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zallevia.ElreVia.Contract;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaService
{
    public static class InvokeHelper
    {
        /// <summary>
        /// Only this overload walks the InnerException chain, giving one text entry per exception,
        /// outermost first. For example, a failure that wraps one inner exception yields two
        /// entries.
        /// </summary>
        public static ResultVoid SafeInvoke(Action action, Action<Exception> exceptionAction = null, Action finallyAction = null)
        {
            Exception exceptionValue = null;
            RemotingHelper.SafeInvoke(action,
                exception =>
                {
                    exceptionValue = exception;
                    exceptionAction?.Invoke(exception);
                    return true;
                },
                finallyAction);
            if (exceptionValue != null)
            {
                var stackTraces = new List<string> { "Exception:" + exceptionValue.Message + "\n\nStackTrace:\n" + exceptionValue.StackTrace };
                var innerException = exceptionValue.InnerException;
                while (innerException != null)
                {
                    stackTraces.Add("Exception:" + innerException.Message + "\n\nStackTrace:\n" + innerException.StackTrace);
                    innerException = innerException.InnerException;
                }

                return new ResultVoid(stackTraces.ToArray());
            }

            return ResultVoid.Default;
        }

        public static Result<T> SafeInvoke<T>(Func<T> func, Action<Exception> exceptionAction = null, Action finallyAction = null)
        {
            Exception exceptionValue = null;
            // Casting null to Func<T> selects the RemotingHelper overload that takes a delegate in
            // that position. On failure, whatever value came back is still stored alongside the
            // error text.
            var result = RemotingHelper.SafeInvoke<T>(func, (Func<T>)null, exception =>
            {
                exceptionValue = exception;
                exceptionAction?.Invoke(exception);
                return true;
            }, finallyAction);
            return exceptionValue == null
                ? new Result<T>(result)
                : new Result<T>(result, "Exception:" + exceptionValue.Message + "\n\nStackTrace:\n" + exceptionValue.StackTrace);
        }

        public static async Task<Result<T>> SafeInvokeAsync<T>(Func<Task<T>> func, Action<Exception> exceptionAction = null, Action finallyAction = null)
        {
            Exception exceptionValue = null;
            var result = await RemotingHelper.SafeInvokeAsync<T>(func, (Func<T>)null, exception =>
            {
                // A cancellation is neither recorded nor passed to exceptionAction, so when the
                // call completes the result has no error text for it.
                if (exception is OperationCanceledException)
                {
                    return false;
                }
                exceptionValue = exception;
                exceptionAction?.Invoke(exception);
                return true;
            }, finallyAction);
            return exceptionValue == null
                ? new Result<T>(result)
                : new Result<T>(result, "Exception:" + exceptionValue.Message + "\n\nStackTrace:\n" + exceptionValue.StackTrace);
        }

        public static async Task<ResultVoid> SafeInvokeAsync(Func<Task> func, Action<Exception> exceptionAction = null, Action finallyAction = null)
        {
            Exception exceptionValue = null;
            await RemotingHelper.SafeInvokeAsync(func, exception =>
            {
                if (exception is OperationCanceledException)
                {
                    return false;
                }
                exceptionValue = exception;
                exceptionAction?.Invoke(exception);
                return true;
            }, finallyAction);
            return exceptionValue == null
                ? ResultVoid.Default
                : new ResultVoid("Exception:" + exceptionValue.Message + "\n\nStackTrace:\n" + exceptionValue.StackTrace);
        }
    }
}
