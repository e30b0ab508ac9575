/*
 * Five test buttons each build a TaskProgressViewModel around a service's DoTaskAsync and some
 * mock input. Each hooks the view model's completed, progress-start and started events to handlers
 * on this window, and tests 1 to 4 hand it to an owned TaskProgressWindow. The shared
 * TaskViewModel singleton is fetched on load and set as DataContext, and the completed handlers
 * copy successful results into its Model1 to Model5 properties. That makes Window_Loaded a
 * prerequisite for those handlers. Progress handlers append lines to the matching rich text box
 * through the Dispatcher, and one shared started handler uses the view model's DisplayName to pick
 * which box and model to reset.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;
using Bridenia.FW.AsynTask.WpfTest.Core;
using Bridenia.FW.AsynTask.WpfTest.Model;
using Bridenia.FW.AsynTask.WpfTest.ViewModel;
using Bridenia.FW.AsynTask.TaskRun;
using Bridenia.FW.MvvmTask.ViewModel;
using Bridenia.FW.AsynTask.ViewModel;
using Bridenia.FW.AsynTaskWpf.View;
using System.Windows.Threading;

namespace Bridenia.FW.AsynTask.WpfTest
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Properties

        /// <summary>
        /// Stays null until Window_Loaded runs outside design mode, so every completed and started
        /// handler that dereferences it depends on the window having loaded first.
        /// </summary>
        private TaskViewModel m_mainViewModel = null;

        #endregion Properties

        #region Constructors

        //*********************************************
        //*
        //*	Constructor
        //*
        //********************************************
        public MainWindow()
        {
            // Builds the XAML-defined controls, such as txtTest1 to txtTest4, that the handlers
            // below write to.
            InitializeComponent();
        }

        #endregion Constructors

        #region Private methods

        //*********************************************
        //*
        //*	Event methods
        //*
        //********************************************
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // In the designer the singleton lookup is skipped, so the view renders there without
            // runtime state. At runtime DataContext becomes the singleton, so bindings to its
            // Model properties show task results.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                m_mainViewModel = TaskViewModel.GetInstance();
                this.DataContext = m_mainViewModel;
            }
        }

        //*********************************************
        //*
        //*	Method to close the window
        //*
        //********************************************
        private void btnCerrar_Click(object sender, RoutedEventArgs e)
        {
            // Closing this window also closes any progress windows it owns, since each one gets
            // this window as Owner.
            this.Close();
        }

        //*********************************************
        //*
        //*	Method to run the task process 1
        //*
        //********************************************
        private void btnTest1_Click(object sender, RoutedEventArgs e)
        {
            var service = new Task1Service();

            // Test 1 maps the string array from MockTest.GetListFiles to a List<Process1Model>,
            // and it is the only test that also registers a subtask, service.SubDoTaskAsync,
            // through ConfigSubTask.
            TaskProgressViewModel<string[], List<Process1Model>> viewModel = new TaskProgressViewModel<string[], List<Process1Model>>();
            viewModel.ConfigTaskResult("Test1", service.DoTaskAsync, MockTest.GetListFiles());
            viewModel.ConfigSubTask<Process1Model, string, string>(service.SubDoTaskAsync);
            // Handlers are attached before the progress window receives the view model, so they
            // are in place whatever that window triggers.
            viewModel.TaskCompleted += viewModel1_TaskCompleted;
            viewModel.TaskProgressStart += viewModel1_TaskProgressChanged;
            viewModel.TaskStarted += viewModel_TaskStarted;
            TaskProgressWindow progressWindow = new TaskProgressWindow();
            progressWindow.SetContext(viewModel);
            // Owner keeps the progress window in front of this one and closes it with it. Show is
            // modeless, so the click handler returns at once and several tests can be open
            // together.
            progressWindow.Owner = this;
            progressWindow.Show();
        }

        //*********************************************
        //*
        //*	Method to run the task process 2
        //*
        //********************************************
        private void btnTest2_Click(object sender, RoutedEventArgs e)
        {
            var service = new Task2Service();

            // Test 2 takes a List<DateTime> from MockTest.GetListDates and yields
            // List<Process2Model>, which the completed handler stores in Model2.
            TaskProgressViewModel<List<DateTime>, List<Process2Model>> viewModel = new TaskProgressViewModel<List<DateTime>, List<Process2Model>>();
            viewModel.ConfigTaskResult("Test2", service.DoTaskAsync, MockTest.GetListDates());
            viewModel.TaskCompleted += viewModel2_TaskCompleted;
            viewModel.TaskProgressStart += viewModel2_TaskProgressChanged;
            viewModel.TaskStarted += viewModel_TaskStarted;
            TaskProgressWindow progressWindow = new TaskProgressWindow();
            progressWindow.SetContext(viewModel);
            progressWindow.Owner = this;
            progressWindow.Show();
        }

        //*********************************************
        //*
        //*	Method to run the task process 3
        //*
        //********************************************
        private void btnTest3_Click(object sender, RoutedEventArgs e)
        {
            var service = new Task3Service();

            // Test 3 has the same input and result shape as test 1 but uses Task3Service and
            // GetListFiles2, registers no subtask, and gets a 300-unit-high window.
            TaskProgressViewModel<string[], List<Process1Model>> viewModel = new TaskProgressViewModel<string[], List<Process1Model>>();
            viewModel.ConfigTaskResult("Test3", service.DoTaskAsync, MockTest.GetListFiles2());
            viewModel.TaskCompleted += viewModel3_TaskCompleted;
            viewModel.TaskProgressStart += viewModel3_TaskProgressChanged;
            viewModel.TaskStarted += viewModel_TaskStarted;
            TaskProgressWindow progressWindow = new TaskProgressWindow();
            progressWindow.Height = 300;
            progressWindow.SetContext(viewModel);
            progressWindow.Owner = this;
            progressWindow.Show();
        }

        //*********************************************
        //*
        //*	Method to run the task process 4
        //*
        //********************************************
        private void btnTest4_Click(object sender, RoutedEventArgs e)
        {
            var service = new Task4Service();

            // With one type argument, the task takes the literal message string below and its
            // completed event carries a string result.
            TaskProgressViewModel<string> viewModel = new TaskProgressViewModel<string>();
            viewModel.ConfigTaskResult("Test4", service.DoTaskAsync, "Test 4 - Executing task");
            viewModel.TaskCompleted += viewModel4_TaskCompleted;
            viewModel.TaskProgressStart += viewModel4_TaskProgressChanged;
            viewModel.TaskStarted += viewModel_TaskStarted;
            // Unlike tests 1 to 3, OnStart is called here with the view model's own TaskArgument
            // before the progress window is even created.
            viewModel.OnStart(viewModel.TaskArgument);
            TaskProgressWindow progressWindow = new TaskProgressWindow();
            progressWindow.Height = 300;
            progressWindow.SetContext(viewModel);
            progressWindow.Owner = this;
            progressWindow.Show();
        }

        //*********************************************
        //*
        //*	Method to run the task process 5
        //*
        //********************************************
        private void btnTest5_Click(object sender, RoutedEventArgs e)
        {
            // Test 5 reuses Task3Service and GetListFiles2 but attaches no progress handler and
            // creates no window, so OnStart is its last step and the message box in
            // viewModel5_TaskCompleted is its only visible signal.
            var service = new Task3Service();

            TaskProgressViewModel<string[], List<Process1Model>> viewModel = new TaskProgressViewModel<string[], List<Process1Model>>();
            viewModel.ConfigTaskResult("Test5", service.DoTaskAsync, MockTest.GetListFiles2());
            viewModel.TaskCompleted += viewModel5_TaskCompleted;
            viewModel.TaskStarted += viewModel_TaskStarted;
            viewModel.OnStart(viewModel.TaskArgument);
        }

        /// <summary>
        /// Display the result of task 1 process into the UI control
        /// </summary>
        private void viewModel1_TaskCompleted(object sender, TaskCompletedEventArgs<List<Process1Model>> e)
        {
            // Only a successful result replaces Model1; otherwise Model1 keeps its current value,
            // such as the empty list viewModel_TaskStarted assigns for Test1.
            if (e.Sucess)
            {
                m_mainViewModel.Model1 = e.Result;
            }
        }

        /// <summary>
        /// Write the output console info of the task 1 process
        /// </summary>
        private void viewModel1_TaskProgressChanged(object sender, TaskProgressChangedEventArgs<string> e)
        {
            // Invoke runs the delegate synchronously on this window's UI thread at Normal
            // priority, so the text box is touched only from the thread that owns it, whichever
            // thread raised the event.
            this.Dispatcher.Invoke(DispatcherPriority.Normal,
                new Action(
                    delegate()
                    {
                        // The line shows UserState's text when it is set, or else Name. For
                        // example, a null UserState with Name "a.txt" appends "Task1: a.txt" and a
                        // newline, then scrolls so the newest line is visible.
                        txtTest1.AppendText("Task1: " + (e.UserState != null ? e.UserState.ToString() : e.Name));
                        txtTest1.AppendText(Environment.NewLine);
                        txtTest1.ScrollToEnd();
                    }));
        }

        /// <summary>
        /// Display the result of task 2 process into the UI control
        /// </summary>
        private void viewModel2_TaskCompleted(object sender, TaskCompletedEventArgs<List<Process2Model>> e)
        {
            // On failure Model2 is left as it was.
            if (e.Sucess)
            {
                m_mainViewModel.Model2 = e.Result;
            }
        }

        /// <summary>
        /// Write the output console info of the task 2 process
        /// </summary>
        private void viewModel2_TaskProgressChanged(object sender, TaskProgressChangedEventArgs<string> e)
        {
            // Same marshalling onto the UI thread as the task 1 handler, writing into txtTest2
            // instead.
            this.Dispatcher.Invoke(DispatcherPriority.Normal,
                new Action(
                    delegate()
                    {
                        // UserState wins over Name when both are present.
                        txtTest2.AppendText("Task2: " + (e.UserState != null ? e.UserState.ToString() : e.Name));
                        txtTest2.AppendText(Environment.NewLine);
                        txtTest2.ScrollToEnd();
                    }));
        }

        /// <summary>
        /// Display the result of task 3 process into the UI control
        /// </summary>
        private void viewModel3_TaskCompleted(object sender, TaskCompletedEventArgs<List<Process1Model>> e)
        {
            if (e.Sucess)
            {
                // On failure Model3 is left as it was.
                m_mainViewModel.Model3 = e.Result;
            }
        }

        /// <summary>
        /// Write the output console info of the task 3 process
        /// </summary>
        private void viewModel3_TaskProgressChanged(object sender, TaskProgressChangedEventArgs<string> e)
        {
            // Same pattern as the task 1 handler, targeting txtTest3.
            this.Dispatcher.Invoke(DispatcherPriority.Normal,
                new Action(
                    delegate()
                    {
                        txtTest3.AppendText("Task3: " + (e.UserState != null ? e.UserState.ToString() : e.Name));
                        txtTest3.AppendText(Environment.NewLine);
                        txtTest3.ScrollToEnd();
                    }));
        }

        /// <summary>
        /// Display the result of task 4 process into the UI control
        /// </summary>
        private void viewModel4_TaskCompleted(object sender, TaskCompletedEventArgs<string> e)
        {
            if (e.Sucess)
            {
                // Model4 holds a single string, so the started handler resets it to null rather
                // than to an empty list.
                m_mainViewModel.Model4 = e.Result;
            }
        }

        /// <summary>
        /// Write the output console info of the task 4 process
        /// </summary>
        private void viewModel4_TaskProgressChanged(object sender, TaskProgressChangedEventArgs<string> e)
        {
            // Same pattern as the task 1 handler, targeting txtTest4.
            this.Dispatcher.Invoke(DispatcherPriority.Normal,
                new Action(
                    delegate()
                    {
                        txtTest4.AppendText("Task4: " + (e.UserState != null ? e.UserState.ToString() : e.Name));
                        txtTest4.AppendText(Environment.NewLine);
                        txtTest4.ScrollToEnd();
                    }));
        }

        /// <summary>
        /// Display the result of task 5 process into the UI control
        /// </summary>
        private void viewModel5_TaskCompleted(object sender, TaskCompletedEventArgs<List<Process1Model>> e)
        {
            if (e.Sucess)
            {
                m_mainViewModel.Model5 = e.Result;
            }

            // Shown whether or not the task succeeded, because it sits outside the Sucess check.
            MessageBox.Show("Test 5 completada", "Test 5", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        private void viewModel_TaskStarted(object sender, EventArgs e)
        {
            // The sender is cast to AbstractViewModel only to read DisplayName; all five button
            // handlers subscribe this same method.
            AbstractViewModel viewModel = (AbstractViewModel)sender;

            // The cases match the names passed first to ConfigTaskResult. Each case clears its log
            // box's document blocks and resets the model, so a previous run's output disappears
            // before the new one reports. Test5 has no log box, and an unknown name does nothing.
            switch (viewModel.DisplayName)
            {
                case "Test1":
                    txtTest1.Document.Blocks.Clear();
                    m_mainViewModel.Model1 = new List<Process1Model>();
                    break;

                case "Test2":
                    txtTest2.Document.Blocks.Clear();
                    m_mainViewModel.Model2 = new List<Process2Model>();
                    break;

                case "Test3":
                    txtTest3.Document.Blocks.Clear();
                    m_mainViewModel.Model3 = new List<Process1Model>();
                    break;

                case "Test4":
                    txtTest4.Document.Blocks.Clear();
                    m_mainViewModel.Model4 = null;
                    break;

                case "Test5":
                    m_mainViewModel.Model5 = new List<Process1Model>();
                    break;

                default:
                    break;
            }
        }

        #endregion Private methods
    }
}
