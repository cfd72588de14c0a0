/*
 * Wraps delegates as a WPF ICommand in two forms: parameterless delegates for the "easy"
 * constructors and object-taking delegates for the others. Each constructor fills exactly one
 * execute field and one can-execute field, so CanExecute and Execute just use whichever pair is
 * set. Views ask CanExecute before running Execute. Nothing here raises CanExecuteChanged on its
 * own, so callers must invoke RaiseCanExecuteChanged whenever the conditions behind the predicate
 * change.
 */
using System;
using System.Windows.Input;

namespace Zallevia.Robotics
{
    /// <summary>
    /// Represents a command that can be executed and its executability can be checked.
    /// It support easier methods for the case additional information isn't needed.
    /// </summary>
    public class ActionCommand : ICommand
    {
        #region Private Fields

        /// <summary>
        /// The action to perform when the command is executed.
        /// </summary>
        private readonly Action<object>  _execute;

        /// <summary>
        /// The function that determines if the action can be performed.
        /// </summary>
        private readonly Func<object,bool> _canExecute;
        
        /// <summary>
        /// The action to perform when the command is executed. (easier)
        /// </summary>
        private readonly Action _executeEasy;

        /// <summary>
        /// The function that determines if the action can be performed ignoring arguments.
        /// </summary>
        private readonly Func<bool> _canExecuteEasy;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionCommand"/> class.
        /// </summary>
        public ActionCommand(Action execute) : this(execute, DefaultCanExecuteEasy)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionCommand"/> and 
        /// sets the action and actionCanExecute based on the passed arguments.
        /// </summary>
        /// <param name="execute">Represents the method to invoke when this command is executed.</param>
        /// <param name="canExecute">This function determines whether the command can be executed or not.</param>
        public ActionCommand(Action execute, Func<bool> canExecute)
        {
            // Only the execute delegate is mandatory. A null canExecute is accepted and later
            // falls through to the default of true in CanExecute.
            _executeEasy = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecuteEasy = canExecute;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionCommand"/> class.
        /// </summary>
        public ActionCommand(Action<object> execute) : this(execute, DefaultCanExecute)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionCommand"/> and 
        /// sets the action and actionCanExecute based on the passed arguments. 
        /// </summary>
        /// <param name="execute">The action to execute</param>
        /// <param name="canExecute">Function, this determines whether the command can be executed or not.</param>
        public ActionCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            // The same rule holds for the parameter-taking pair: execute must be non-null, while
            // canExecute may be null.
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the CanExecute state so that all connected ActionCommands are triggered.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // The null-conditional covers the case where no view has subscribed yet, so raising
            // with no listeners does nothing.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fallback predicate used when no condition is given, so such a command is always enabled.
        /// </summary>
        protected static bool DefaultCanExecuteEasy()
        {
            return true;
        }

        /// <summary>
        /// Matches Func&lt;object,bool&gt; so it can be passed to the parameter-taking constructor;
        /// the parameter is ignored.
        /// </summary>
        protected static bool DefaultCanExecute(object o)
        {
            return DefaultCanExecuteEasy();
        }

        /// <summary>
        /// Determines whether the command can be executed.
        /// </summary>
        /// <param name="parameter">The parameter passed by view.</param>
        /// <returns>true if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter = null)
        {
            // The parameterless predicate is checked first, and because each constructor sets only
            // one pair, at most one of these branches applies. Example: new ActionCommand(() =>
            // Save(), null) skips both branches and reports true.
            if (_canExecuteEasy != null)
                return _canExecuteEasy();
            if (_canExecute != null)
                return _canExecute(parameter);
            return DefaultCanExecuteEasy();
        }

        /// <summary>
        /// Executes the command based on the canExecuteEasy function.
        /// </summary>
        /// <param name="parameter">The parameter passed by view.</param>
        public void Execute(object parameter = null)
        {
            // Both invocations are null-conditional, so the delegate the constructor did not set
            // is skipped. Execute does not consult CanExecute itself.
            _executeEasy?.Invoke();
            _execute?.Invoke(parameter);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when changes affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;
        #endregion
    }
}
