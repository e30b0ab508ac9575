using Bridenia.FW.MvvmTask.ViewModel;
using System.Windows;

namespace Bridenia.FW.AsynTaskWpf.View
{
    /// <summary>
    /// Window that shows the progress of a task and its sub-task, bound to a TaskProgressViewModel;
    /// its buttons run the view model's commands.
    /// </summary>
    public partial class TaskProgressWindow : Window
    {
        public TaskProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the window to the view model of the task
        /// </summary>
        public void SetContext(AbstractViewModel viewModel)
        {
            DataContext = viewModel;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
