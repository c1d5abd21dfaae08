/*
 * ICommand wrapper around a parameterless action and an optional predicate; the parameter WPF
 * passes is ignored by both.
 */
namespace Home.Common {
    using System;
    using System.Windows.Input;

    public class Command : ICommand {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        bool System.Windows.Input.ICommand.CanExecute(Object parameter) {
            // A null predicate means the command can always run.
            return this.canExecute == null ? true : this.canExecute();
        }
        void System.Windows.Input.ICommand.Execute(Object parameter) {
            this.execute();
        }
        event EventHandler System.Windows.Input.ICommand.CanExecuteChanged {
            // Without a predicate, handlers are never attached to RequerySuggested, since the
            // answer cannot change.
            add { if (this.canExecute != null) { CommandManager.RequerySuggested += value; } }
            remove { if (this.canExecute != null) { CommandManager.RequerySuggested -= value; } }
        }

        public Command(Action exe, Func<bool> canExe) {
            // The action is required; the predicate may be null.
            if (exe == null)
                throw new ArgumentNullException("execute");
            this.execute = exe;
            this.canExecute = canExe;
        }
    }
}
