// Stand-in for Prism 4's DelegateCommand (Microsoft.Practices.Prism.Commands).
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, null) { }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Subscribers are dropped in this stub, so bindings never requery CanExecute; Prism's
        /// DelegateCommand keeps them and raises the event.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(T parameter) { return canExecuteMethod == null || canExecuteMethod(parameter); }
        public void Execute(T parameter) { executeMethod(parameter); }
        bool ICommand.CanExecute(object parameter) { return CanExecute(parameter is T ? (T)parameter : default(T)); }
        void ICommand.Execute(object parameter) { Execute(parameter is T ? (T)parameter : default(T)); }
    }
}
