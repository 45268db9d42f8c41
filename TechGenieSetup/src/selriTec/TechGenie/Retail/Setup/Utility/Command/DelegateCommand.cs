using System;
using System.Windows.Input;

namespace selriTec.TechGenie.Retail.Setup.Utility.Command
{
    /// <summary>
    /// A command running an action; it can always run.
    /// </summary>
    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute)
            : base(parameter => execute(), null)
        {
        }
    }

    /// <summary>
    /// A command running an action on its parameter while canExecute allows; WPF asks again
    /// whenever it requeries its commands.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> m_execute;
        private readonly Func<T, bool> m_canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return m_canExecute == null || m_canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            m_execute((T)parameter);
        }
    }
}
