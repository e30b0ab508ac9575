using Bridenia.FW.AsynTask.TaskRun;
using Bridenia.FW.MvvmTask;
using Bridenia.FW.MvvmTask.Command;
using Bridenia.FW.MvvmTask.ViewModel;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Bridenia.FW.AsynTask.ViewModel
{
    /// <summary>
    /// Joins a task to its view: runs the task through TaskManagement, keeps DataProgress up to
    /// date from its callbacks and raises an event for each of them, with this view model as
    /// sender.<br/>
    /// TArgument: Tipo de parametro de entreda.<br/>
    /// TResult  : Tipo de valor de respuesta de la tarea.<br/>
    /// TProgress: Tipo de valor de respuesta de la tarea durante su ejecucion.
    /// </summary>
    public class TaskProgressViewModel<TArgument, TResult, TProgress> : AbstractViewModel
    {
        private ITaskManagement<TArgument, TResult, TProgress> m_taskManagement;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TaskProgressViewModel()
            : this("Progress task")
        {
        }

        /// <summary>
        /// Constructor.<br/>
        /// TaskName: Nombre de la tarea.
        /// </summary>
        public TaskProgressViewModel(string taskName, bool isCancelPossible = true, bool canShowMessage = true)
        {
            DisplayName = taskName;
            DataProgress = new DataProgressViewModel(taskName, isCancelPossible, canShowMessage);

            StartCommand = new SimpleRelayCommand(() => OnStart(TaskArgument));
            PauseCommand = new SimpleRelayCommand(() => OnPause());
            CancelCommand = new SimpleRelayCommand(() => OnCancel());
        }

        public event EventHandler<EventArgs> TaskStarted;
        public event EventHandler TaskProgressConfig;
        public event EventHandler<TaskProgressChangedEventArgs<TProgress>> TaskProgressStart;
        public event EventHandler<TaskProgressChangedEventArgs<TProgress>> TaskProgressEnd;
        public event EventHandler<TaskCompletedEventArgs<TResult>> TaskCompleted;
        public event EventHandler SubTaskProgressConfig;
        public event EventHandler<TaskProgressChangedEventArgs<object>> SubTaskProgressStart;
        public event EventHandler<TaskProgressChangedEventArgs<object>> SubTaskProgressEnd;
        public event EventHandler<TaskProgressChangedEventArgs> SubTaskCompleted;

        /// <summary>
        /// What the view shows of the task and its sub-task
        /// </summary>
        public DataProgressViewModel DataProgress { get; private set; }

        /// <summary>
        /// Argument given to ConfigTaskResult, for OnStart
        /// </summary>
        public TArgument TaskArgument { get; private set; }

        /// <summary>
        /// Runs OnStart with TaskArgument
        /// </summary>
        public SimpleRelayCommand StartCommand { get; private set; }

        /// <summary>
        /// Runs OnPause
        /// </summary>
        public SimpleRelayCommand PauseCommand { get; private set; }

        /// <summary>
        /// Runs OnCancel
        /// </summary>
        public SimpleRelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// Makes the task and installs this view model's callbacks on it, for the task and for
        /// any sub-task it is given, before or while it runs.
        /// </summary>
        public void ConfigTaskResult(string taskName,
            Func<ITaskManagement<TArgument, TResult, TProgress>, TArgument, Task<TResult>> task,
            TArgument argument, CancellationTokenSource cancelTokenSource = null, TaskScheduler scheduler = null)
        {
            DisplayName = taskName;
            DataProgress.DataTask.Name = taskName;
            DataProgress.DataSubTask.Name = taskName;
            TaskArgument = argument;

            m_taskManagement = new TaskManagement<TArgument, TResult, TProgress>(task, cancelTokenSource);
            m_taskManagement.Scheduler = scheduler;
            m_taskManagement.SetMethodsCallback(TaskManagement_Completed, TaskManagement_Completed,
                TaskManagement_ProgressConfig, TaskManagement_ProgressStart, TaskManagement_ProgressEnd);
            m_taskManagement.SetSubTaskMethodsCallback(SubTaskManagement_Started, SubTaskManagement_Completed,
                SubTaskManagement_Completed, SubTaskManagement_ProgressConfig, SubTaskManagement_ProgressStart,
                SubTaskManagement_ProgressEnd);
        }

        /// <summary>
        /// Makes the sub-task and hands it to the task, which takes it back with GetSubTask.
        /// </summary>
        public void ConfigSubTask<TSubArgument, TSubResult, TSubProgress>(
            Func<ITaskManagement<TSubArgument, TSubResult, TSubProgress>, TSubArgument, Task> task)
        {
            m_taskManagement.SetSubTask(new TaskManagement<TSubArgument, TSubResult, TSubProgress>(task));
        }

        /// <summary>
        /// Return model
        /// </summary>
        public override AbstractViewModel GetThisSelf()
        {
            return this;
        }

        /// <summary>
        /// Resets DataProgress for a new run
        /// </summary>
        public override void Initialize()
        {
            DataProgress.Initialize();
        }

        /// <summary>
        /// Marks the task busy, raises TaskStarted and runs the task
        /// </summary>
        public void OnStart(TArgument argument)
        {
            DataProgress.IsBusy = true;
            DataProgress.Status = TaskStatus.Running;

            if (TaskStarted != null)
                TaskStarted(this, EventArgs.Empty);

            m_taskManagement.RunResultAsync(argument);
        }

        /// <summary>
        /// Pauses the running task, or lets a paused one go on
        /// </summary>
        public void OnPause()
        {
            m_taskManagement.Pause = !m_taskManagement.Pause;
            DataProgress.SetPauseText(m_taskManagement.Pause);
        }

        /// <summary>
        /// Cancels the task
        /// </summary>
        public void OnCancel()
        {
            m_taskManagement.Cancel();
        }

        private void TaskManagement_ProgressConfig(TaskProgressConfigEventArgs e)
        {
            DataProgress.DataTask.ItemMax = e.ItemMax;

            if (TaskProgressConfig != null)
                TaskProgressConfig(this, EventArgs.Empty);
        }

        private void TaskManagement_ProgressStart(TaskProgressChangedEventArgs<TProgress> e)
        {
            WriteProgressStart(DataProgress.DataTask, e);

            if (TaskProgressStart != null)
                TaskProgressStart(this, e);
        }

        private void TaskManagement_ProgressEnd(TaskProgressChangedEventArgs<TProgress> e)
        {
            WriteProgressEnd(DataProgress.DataTask, e);

            if (TaskProgressEnd != null)
                TaskProgressEnd(this, e);
        }

        /// <summary>
        /// Success comes with the result; cancel and fault come without one, and are passed on
        /// with the default result.
        /// </summary>
        private void TaskManagement_Completed(TaskCompletedEventArgs e)
        {
            var eResult = e as TaskCompletedEventArgs<TResult>;
            if (eResult == null)
                eResult = new TaskCompletedEventArgs<TResult>(e.Error, e.Cancelled, e.Sucess, e.DateStart, e.DateEnd, default(TResult));

            WriteCompleted(DataProgress.DataTask, e);
            DataProgress.IsBusy = false;
            // TaskManagement sets its Status (Canceled, Faulted or RanToCompletion) before it calls
            // back, and only a fault comes with an error.
            DataProgress.Status = m_taskManagement.Status;
            if (e.Error != null)
                DataProgress.Error = TaskManagementHelper.ToStringException(DataProgress.DataTask.Name, e.Error).ToString();

            if (TaskCompleted != null)
                TaskCompleted(this, eResult);
        }

        private void SubTaskManagement_Started(DateTime dateStart)
        {
            DataProgress.DataSubTask.Initialize();
            DataProgress.DataSubTask.DateRange = new TaskDateRange(dateStart);
        }

        private void SubTaskManagement_ProgressConfig(TaskProgressConfigEventArgs e)
        {
            DataProgress.DataSubTask.ItemMax = e.ItemMax;

            if (SubTaskProgressConfig != null)
                SubTaskProgressConfig(this, EventArgs.Empty);
        }

        private void SubTaskManagement_ProgressStart(TaskProgressChangedEventArgs<object> e)
        {
            WriteProgressStart(DataProgress.DataSubTask, e);

            if (SubTaskProgressStart != null)
                SubTaskProgressStart(this, e);
        }

        private void SubTaskManagement_ProgressEnd(TaskProgressChangedEventArgs<object> e)
        {
            WriteProgressEnd(DataProgress.DataSubTask, e);

            if (SubTaskProgressEnd != null)
                SubTaskProgressEnd(this, e);
        }

        private void SubTaskManagement_Completed(TaskCompletedEventArgs e)
        {
            WriteCompleted(DataProgress.DataSubTask, e);

            if (SubTaskCompleted != null)
                SubTaskCompleted(this, new TaskProgressChangedEventArgs(DataProgress.DataSubTask.Percentage, e.DateEnd.Value));
        }

        private static void WriteProgressStart(DataTaskProgressViewModel data, TaskProgressChangedEventArgs e)
        {
            data.ItemName = e.Name;
            data.CurrentItem = e.ItemId;
            data.SetDateStartItem(e.ItemId, e.TimeExecution);
        }

        private static void WriteProgressEnd(DataTaskProgressViewModel data, TaskProgressChangedEventArgs e)
        {
            data.CurrentItem = e.ItemId;
            data.SetDateEndItem(e.ItemId, e.TimeExecution);
        }

        /// <summary>
        /// Takes the start and end times of the run, which close the items left open and give the
        /// start and total time texts.
        /// </summary>
        private static void WriteCompleted(DataTaskProgressViewModel data, TaskCompletedEventArgs e)
        {
            data.DateRange = new TaskDateRange(e.DateStart, e.DateEnd);
            data.SetDateEndItemsStarted();
        }
    }
}
