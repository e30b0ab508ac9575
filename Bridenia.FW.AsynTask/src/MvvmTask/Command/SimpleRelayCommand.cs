using System;
using System.Windows.Input;

namespace Bridenia.FW.MvvmTask.Command
{
    /// <summary>
    /// Command that runs an action, when its optional condition allows it
    /// </summary>
    public class SimpleRelayCommand : ICommand
    {
        private readonly Action m_execute;
        private readonly Func<bool> m_canExecute;

        /// <summary>
        /// Constructor; without canExecute the command can always run
        /// </summary>
        public SimpleRelayCommand(Action execute, Func<bool> canExecute = null)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        /// <summary>
        /// The condition is read each time it is asked, so no change is announced
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// True when the command can run
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return m_canExecute == null || m_canExecute();
        }

        /// <summary>
        /// Run the action
        /// </summary>
        public void Execute(object parameter)
        {
            m_execute();
        }
    }
}
