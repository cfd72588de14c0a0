/*
 * Wraps another IMessageService6 implementation and adds logging, a silent mode and exception
 * handling around its message and prompt calls. Plain Error, Warning and Information messages go
 * to the host dialog service when one was resolved at construction, and otherwise to the wrapped
 * service. Prompts, multiple-choice prompts and the WithDetails variants always go to the wrapped
 * service. When Silent is set, nothing is displayed and prompts return fallback answers instead of
 * asking. Exceptions inside a wrapped call are logged by SafeInvoke and swallowed, so
 * value-returning members then return a default.
 */
using _3S.ElreVia;
using _3S.ElreVia.Core;
using Zallevia.FunctionTool.ElreViaService.Properties;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.PlugInSide.Dialog;
using System;
using System.Linq;
using System.Reflection;
using DialogButtons = Zallevia.SuiteUI.PlugInSide.Dialog.DialogButtons;
using Zallevia.ToolSuite.SDK.Threading;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class MessageService : IMessageService6
    {
        /// <summary>
        /// The wrapped service receives every prompt and WithDetails call, and plain messages when
        /// no host dialog service exists. It is never null-checked, so a null here causes
        /// NullReferenceExceptions that SafeInvoke logs and swallows.
        /// </summary>
        private readonly IMessageService6 _elreviaMessageService;
        /// <summary>
        /// Resolved once in the constructor. A null value selects the fallback path in the plain
        /// message methods.
        /// </summary>
        private readonly IHostDialogService _hostDialogService;
        /// <summary>
        /// In a static field initializer, GetCurrentMethod returns the type initializer, whose
        /// DeclaringType is MessageService, so log entries are tagged with this class.
        /// </summary>
        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Read from the singleton on every access rather than cached, so switching silent mode on
        /// or off affects all later calls on an existing instance.
        /// </summary>
        public bool Silent => ElreVia.Singleton.Silent;

        public MessageService(IMessageService6 elreviaMessageService)
        {
            _elreviaMessageService = elreviaMessageService;
            // The host dialog service is looked up only here. A service registered after this
            // instance is created is never used by it.
            _hostDialogService = ElreVia.Singleton.GetInstance<IHostDialogService>();
        }

        /// <summary>
        /// Safely invokes an action and logs any exceptions
        /// </summary>
        private void SafeInvoke(Action action)
        {
            // Any exception is logged and then dropped, so callers of the void members cannot tell
            // whether a message was actually shown.
            try
            {
                action();
            }
            catch (Exception e)
            {
                _logger.Error("Exception occurred", e);
            }
        }

        /// <summary>
        /// Safely invokes a function and logs any exceptions
        /// </summary>
        /// <param name="func">The function to invoke safely</param>
        /// <param name="defaultValue">The default value to return in case of an exception</param>
        /// <returns>The return value of func or <paramref name="defaultValue"/></returns>
        private T SafeInvoke<T>(Func<T> func, T defaultValue = default)
        {
            // On failure this returns defaultValue. The Prompt members pass the caller's
            // defaultResult, and the multiple-choice members pass -1.
            try
            {
                return func();
            }
            catch (Exception e)
            {
                _logger.Error("Exception occurred", e);
            }

            return defaultValue;
        }

        public void Error(string stMessage)
        {
            SafeInvoke(() =>
            {
                // The error is logged before the Silent check, so silent runs still record it. The
                // lambda overload lets the logger build the text only when needed.
                _logger.Error(() => stMessage);
                if (Silent)
                {
                    return;
                }
                if (_hostDialogService != null)
                {
                    // The dialog task is handed to WaitEx rather than awaited, so this method
                    // stays synchronous. The title comes from resources, and the dialog offers
                    // only an OK button.
                    _hostDialogService.ShowMessageDialogAsync(stMessage, Resources.ElreVia_Error, DialogIcon.Error, DialogButtons.Ok).WaitEx();
                }
                else
                {
                    // Used only when no host dialog service was resolved.
                    _elreviaMessageService.Error(stMessage);
                }
            });
        }

        public void Warning(string stMessage)
        {
            SafeInvoke(() =>
            {
                // Like Error, the warning is logged even in silent mode, because logging happens
                // before the Silent check.
                _logger.Warn(stMessage);
                if (Silent)
                {
                    return;
                }
                if (_hostDialogService != null)
                {
                    _hostDialogService.ShowMessageDialogAsync(stMessage, Resources.ElreVia_Warning, DialogIcon.Warning, DialogButtons.Ok).WaitEx();
                }
                else
                {
                    _elreviaMessageService.Warning(stMessage);
                }
            });
        }

        public void Information(string stMessage)
        {
            SafeInvoke(() =>
            {
                // Information follows the same order: log, then the Silent check, then the host
                // dialog or the fallback.
                _logger.Info(stMessage);
                if (Silent)
                {
                    return;
                }
                if (_hostDialogService != null)
                {
                    _hostDialogService.ShowMessageDialogAsync(stMessage, Resources.ElreVia_Information, DialogIcon.Information, DialogButtons.Ok).WaitEx();
                }
                else
                {
                    _elreviaMessageService.Information(stMessage);
                }
            });
        }

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult)
        {
            return SafeInvoke(() =>
            {
                // Prompts check Silent before logging, so a silent prompt is neither logged nor
                // shown and simply returns the caller's defaultResult.
                if (Silent)
                {
                    return defaultResult;
                }
                _logger.Info("Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult):" + "\n" + stMessage);
                // Unlike the plain messages, prompts never use the host dialog service.
                return _elreviaMessageService.Prompt(stMessage, choice, defaultResult);
            }, defaultResult);
        }

        public PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection)
        {
            // Out parameters cannot be captured by lambdas, so the result and selection are
            // collected in locals and copied out afterwards. res starts as defaultResult, so an
            // exception leaves the default in place.
            bool[] outSelection = null;
            PromptResult res = defaultResult;
            // An early assignment meets the out rule. The real value is written after SafeInvoke
            // returns.
            selection = null;
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    // A silent prompt selects nothing: one false per item, so three items give
                    // [false, false, false]. If items is null, Select throws, SafeInvoke logs it,
                    // and the caller receives a null selection with defaultResult.
                    outSelection = items.Select(i => false).ToArray();
                    return;
                }
                _logger.Info("Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection):" + "\n" + stMessage);
                res = _elreviaMessageService.Prompt(stMessage, items, choice, defaultResult, out var elreviaOutSelection);
                outSelection = elreviaOutSelection;
            });
            // Null here if the wrapped call threw before it produced a selection.
            selection = outSelection;
            return res;
        }

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey)
        {
            return SafeInvoke(() =>
            {
                if (Silent)
                {
                    return defaultResult;
                }
                _logger.Info("Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey):" + "\n" + stMessage + "\n" + stStoreResultText + "\n" + stStoredResultKey);
                // The cast reaches the IMessageService2 overload with a stored result key. If the
                // wrapped object does not implement that interface, the InvalidCastException is
                // caught and defaultResult is returned.
                return ((IMessageService2)_elreviaMessageService).Prompt(stMessage, choice, defaultResult, stStoreResultText, stStoredResultKey);
            }, defaultResult);
        }

        public void ResetStoredResult(string stStoredResultKey)
        {
            // This is the only member not wrapped in SafeInvoke and not checking Silent, so
            // exceptions from the wrapped service reach the caller.
            _elreviaMessageService.ResetStoredResult(stStoredResultKey);
        }

        public void Error(string stMessage, string stMessageKey, params object[] messageArguments)
        {
            SafeInvoke(() =>
            {
                // The keyed Error logs and checks Silent exactly like the plain Error.
                _logger.Error(() => stMessage);
                if (Silent)
                {
                    return;
                }
                if (_hostDialogService != null)
                {
                    // On the host dialog path, stMessageKey and messageArguments are not used.
                    // Only stMessage is shown.
                    _hostDialogService.ShowMessageDialogAsync(stMessage, Resources.ElreVia_Error, DialogIcon.Error, DialogButtons.Ok).WaitEx();
                }
                else
                {
                    // Only the fallback path passes the message key and arguments on.
                    _elreviaMessageService.Error(stMessage, stMessageKey, messageArguments);
                }
            });
        }

        public void Warning(string stMessage, string stMessageKey, params object[] messageArguments)
        {
            SafeInvoke(() =>
            {
                _logger.Warn(stMessage);
                if (Silent)
                {
                    return;
                }
                if (_hostDialogService != null)
                {
                    // As with the keyed Error, the host dialog shows only stMessage and drops the
                    // key and arguments.
                    _hostDialogService.ShowMessageDialogAsync(stMessage, Resources.ElreVia_Warning, DialogIcon.Warning, DialogButtons.Ok).WaitEx();
                }
                else
                {
                    _elreviaMessageService.Warning(stMessage, stMessageKey, messageArguments);
                }
            });
        }

        public void Information(string stMessage, string stMessageKey, params object[] messageArguments)
        {
            SafeInvoke(() =>
            {
                _logger.Info(stMessage);
                if (Silent)
                {
                    return;
                }
                if (_hostDialogService != null)
                {
                    _hostDialogService.ShowMessageDialogAsync(stMessage, Resources.ElreVia_Information, DialogIcon.Information, DialogButtons.Ok).WaitEx();
                }
                else
                {
                    // The key and arguments reach the wrapped service only when there is no host
                    // dialog service.
                    _elreviaMessageService.Information(stMessage, stMessageKey, messageArguments);
                }
            });
        }

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stMessageKey, params object[] messageArguments)
        {
            return SafeInvoke(() =>
            {
                if (Silent)
                {
                    return defaultResult;
                }
                // Choice and default are written to the log so a run can be traced without the
                // dialog.
                _logger.Info($"Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stMessageKey, params object[] messageArguments):\n{stMessage}\n{stMessageKey}\n{choice}\n{defaultResult}");
                _logger.Info("MessageArguments:");
                // Each argument is logged on its own line. If a caller passes null explicitly for
                // the params array, this loop throws and the prompt returns defaultResult without
                // being shown.
                foreach (var arg in messageArguments)
                {
                    _logger.Info(arg);
                }
                return _elreviaMessageService.Prompt(stMessage, choice, defaultResult, stMessageKey, messageArguments);
            }, defaultResult);
        }

        public PromptResult Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, string stMessageKey, params object[] messageArguments)
        {
            // Unlike the shorter item overload, selection is assigned only after SafeInvoke. That
            // assignment alone meets the out rule.
            bool[] outSelection = null;
            PromptResult res = defaultResult;
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    outSelection = items.Select(i => false).ToArray();
                    return;
                }
                _logger.Info($"Prompt(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, string stMessageKey, params object[] messageArguments):\n{stMessage}\n{choice}\n{defaultResult}\n{stMessageKey}");
                _logger.Info("MessageArguments:");
                foreach (var arg in messageArguments)
                {
                    _logger.Info(arg);
                }
                _logger.Info("Items:");
                // A null items array throws here before the prompt is shown, leaving res at
                // defaultResult and selection null.
                foreach (var item in items)
                {
                    _logger.Info(item);
                }
                // res is set before the selection is logged. If the wrapped service returns a null
                // selection, the loop below throws, and the caller gets this result together with
                // a null selection.
                res = _elreviaMessageService.Prompt(stMessage, items, choice, defaultResult, out var elreviaOutSelection, stMessageKey, messageArguments);
                _logger.Info("Selection:");
                foreach (var s in elreviaOutSelection)
                {
                    _logger.Info(s);
                }
                // Copied only after logging succeeds.
                outSelection = elreviaOutSelection;
            });
            selection = outSelection;

            return res;
        }

        public PromptResult Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, string stMessageKey, params object[] messageArguments)
        {
            return SafeInvoke(() =>
            {
                if (Silent)
                {
                    return defaultResult;
                }
                // Store text and key are logged so remembered-answer behaviour can be traced.
                _logger.Info($"Prompt(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, string stMessageKey, params object[] messageArguments):\n{stMessage}\n{choice}\n{defaultResult}\n{stStoreResultText}\n{stStoredResultKey}\n{stMessageKey}");
                _logger.Info("MessageArguments:");
                foreach (var arg in messageArguments)
                {
                    _logger.Info(arg);
                }
                return _elreviaMessageService.Prompt(stMessage, choice, defaultResult, stStoreResultText, stStoredResultKey, stMessageKey, messageArguments);
            }, defaultResult);
        }

        public int MultipleChoicePrompt(string stMessage, string[] options, int nInitialSelection, bool bCancellable, string stMessageKey, params object[] messageArguments)
        {
            return SafeInvoke(() =>
            {
                if (Silent)
                {
                    // In silent mode, a cancellable prompt reports -1; otherwise the initial
                    // selection is kept. For example, with nInitialSelection 2, a non-cancellable
                    // prompt returns 2 and a cancellable one returns -1.
                    return bCancellable ? -1 : nInitialSelection;
                }
                _logger.Info($"MultipleChoicePrompt(string stMessage, string[] options, int nInitialSelection, bool bCancellable, string stMessageKey, params object[] messageArguments):\n{stMessage}\n{nInitialSelection}\n{bCancellable}\n{stMessageKey}");
                _logger.Info("Options:");
                // Options and arguments are logged before the call. A null options array throws
                // here and yields -1.
                foreach (var option in options)
                {
                    _logger.Info(option);
                }
                _logger.Info("MessageArguments:");
                foreach (var arg in messageArguments)
                {
                    _logger.Info(arg);
                }

                // The exception fallback is -1 whatever bCancellable is. So a non-cancellable
                // prompt returns its initial selection when silent, but -1 when the wrapped call
                // fails.
                return _elreviaMessageService.MultipleChoicePrompt(stMessage, options, nInitialSelection, bCancellable, stMessageKey, messageArguments);
            }, -1);
        }

        public void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            SafeInvoke(() =>
            {
                // Unlike plain Error, ErrorWithDetails checks Silent first, so a silent details
                // error is not logged.
                if (Silent)
                {
                    return;
                }
                // The details handler and its arguments are passed through untouched. This class
                // never invokes them itself.
                _logger.Error(() => stMessage);
                _elreviaMessageService.ErrorWithDetails(stMessage, detailsClickHandler, detailsClickArgs);
            });
        }

        public void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    return;
                }
                // The warning and information WithDetails variants write nothing to the log, in
                // either mode.
                _elreviaMessageService.WarningWithDetails(stMessage, detailsClickHandler, detailsClickArgs);
            });
        }

        public void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    return;
                }
                _elreviaMessageService.InformationWithDetails(stMessage, detailsClickHandler, detailsClickArgs);
            });
        }

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            return SafeInvoke(() =>
            {
                // Like the other prompts, the default is returned without logging in silent mode.
                if (Silent)
                {
                    return defaultResult;
                }
                _logger.Info($"PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs):\n{stMessage}\n{choice}\n{defaultResult}");
                return _elreviaMessageService.PromptWithDetails(stMessage, choice, defaultResult, detailsClickHandler, detailsClickArgs);
            }, defaultResult);
        }

        public PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            bool[] outSelection = null;
            PromptResult res = defaultResult;
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    // The same silent rule applies as in Prompt: one false per item, or a null
                    // selection if items is null.
                    outSelection = items.Select(i => false).ToArray();
                    return;
                }
                _logger.Info($"PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs):\n{stMessage}\n{choice}\n{defaultResult}");
                // Items are logged here, but the returned selection is not, unlike the keyed item
                // prompts.
                _logger.Info("Items:");
                foreach (var item in items)
                {
                    _logger.Info(item);
                }
                res = _elreviaMessageService.PromptWithDetails(stMessage, items, choice, defaultResult, out var elreviaOutSelection, detailsClickHandler, detailsClickArgs);
                // If the wrapped call threw, outSelection stays null and res keeps defaultResult.
                outSelection = elreviaOutSelection;
            });
            selection = outSelection;
            return res;
        }

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs)
        {
            return SafeInvoke(() =>
            {
                if (Silent)
                {
                    return defaultResult;
                }
                // Store text and key are included in the log line, matching the non-details
                // stored-result prompt.
                _logger.Info($"PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs):\n{stMessage}\n{choice}\n{defaultResult}\n{stStoreResultText}\n{stStoredResultKey}");
                return _elreviaMessageService.PromptWithDetails(stMessage, choice, defaultResult, stStoreResultText, stStoredResultKey, detailsClickHandler, detailsClickArgs);
            }, defaultResult);
        }

        public void ErrorWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            SafeInvoke(() =>
            {
                // The keyed ErrorWithDetails checks Silent but does not log, unlike the unkeyed
                // ErrorWithDetails.
                if (Silent)
                {
                    return;
                }
                // The message key and arguments reach the wrapped service together with the
                // details handler.
                _elreviaMessageService.ErrorWithDetails(stMessage, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
            });

        }

        public void WarningWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    return;
                }
                // This keyed warning is passed through without any logging.
                _elreviaMessageService.WarningWithDetails(stMessage, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
            });
        }

        public void InformationWithDetails(string stMessage, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    return;
                }
                // This keyed information message is passed through without any logging.
                _elreviaMessageService.InformationWithDetails(stMessage, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
            });
        }

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            return SafeInvoke(() =>
            {
                // In silent mode the default is returned, so the arguments below are never logged.
                if (Silent)
                {
                    return defaultResult;
                }
                _logger.Info($"PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments):\n{stMessage}\n{choice}\n{defaultResult}\n{stMessageKey}");
                _logger.Info("MessageArguments:");
                // An explicit null params array makes this loop throw, so the call returns
                // defaultResult.
                foreach (var arg in messageArguments)
                {
                    _logger.Info(arg);
                }
                return _elreviaMessageService.PromptWithDetails(stMessage, choice, defaultResult, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
            }, defaultResult);
        }

        public PromptResult PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            bool[] outSelection = null;
            PromptResult res = defaultResult;
            SafeInvoke(() =>
            {
                if (Silent)
                {
                    // The silent selection has one false per item, as in the other item prompts.
                    outSelection = items.Select(i => false).ToArray();
                    return;
                }
                _logger.Info($"PromptWithDetails(string stMessage, object[] items, PromptChoice choice, PromptResult defaultResult, out bool[] selection, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments):\n{stMessage}\n{choice}\n{defaultResult}\n{stMessageKey}");
                _logger.Info("MessageArguments:");
                foreach (var arg in messageArguments)
                {
                    _logger.Info(arg);
                }
                // As in the keyed Prompt with items, res is set before the selection is logged. A
                // null selection makes the loop throw after res already holds the wrapped result.
                res = _elreviaMessageService.PromptWithDetails(stMessage, items, choice, defaultResult, out var elreviaOutSelection, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
                _logger.Info("Selection:");
                foreach (var sel in elreviaOutSelection)
                {
                    _logger.Info(sel);
                }
                outSelection = elreviaOutSelection;
            });
            selection = outSelection;
            return res;
        }

        public PromptResult PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            return SafeInvoke(() =>
            {
                // In silent mode the default is returned without logging.
                if (Silent)
                {
                    return defaultResult;
                }
                // This overload logs store text, store key and message key, then each argument.
                _logger.Info($"PromptWithDetails(string stMessage, PromptChoice choice, PromptResult defaultResult, string stStoreResultText, string stStoredResultKey, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments):\n{stMessage}\n{choice}\n{defaultResult}\n{stStoreResultText}\n{stStoredResultKey}\n{stMessageKey}");
                _logger.Info("MessageArguments:");
                foreach (var arg in messageArguments)
                {
                    _logger.Info(arg);
                }
                return _elreviaMessageService.PromptWithDetails(stMessage, choice, defaultResult, stStoreResultText, stStoredResultKey, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
            }, defaultResult);
        }

        public int MultipleChoicePromptWithDetails(string stMessage, string[] options, int nInitialSelection, bool bCancellable, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            return SafeInvoke(() =>
            {
                // Same silent rule as MultipleChoicePrompt: -1 if cancellable, otherwise
                // nInitialSelection.
                if (Silent)
                {
                    return bCancellable ? -1 : nInitialSelection;
                }
                // Only the message is logged here. Options and arguments are not written out,
                // unlike MultipleChoicePrompt.
                _logger.Info($"MultipleChoicePromptWithDetails(string stMessage, string[] options, int nInitialSelection, bool bCancellable, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments):\n{stMessage}");
                return _elreviaMessageService.MultipleChoicePromptWithDetails(stMessage, options, nInitialSelection, bCancellable, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
            }, -1);
        }

        public PromptResult PromptWithCustomControls(string stMessage, ICustomControlProvider controlProvider, PromptChoice choice, PromptResult defaultResult, EventHandler detailsClickHandler, EventArgs detailsClickArgs, string stMessageKey, params object[] messageArguments)
        {
            return SafeInvoke(() =>
            {
                // In silent mode, controlProvider is not used at all and defaultResult is returned
                // directly.
                if (Silent)
                {
                    return defaultResult;
                }
                _logger.Info($"PromptWithCustomControls:\n{stMessage}");
                // The control provider and details handler are passed on unchanged. A failure
                // anywhere in the call yields defaultResult.
                return _elreviaMessageService.PromptWithCustomControls(stMessage, controlProvider, choice, defaultResult, detailsClickHandler, detailsClickArgs, stMessageKey, messageArguments);
            }, defaultResult);
        }
    }
}
