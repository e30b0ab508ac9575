/*
 * Wraps one asynchronous job delegate, in one of four shapes chosen by the constructor, with run
 * state, per-item timing, progress reporting, pause and cancel checkpoints and completion
 * callbacks. A RunAsync or RunResultAsync call resets state in InitilizeRun and invokes the stored
 * delegate with this instance. It then attaches TaskCompleted or TaskCompletedResult as a
 * continuation, which clears IsBusy, sets Status and calls the callbacks. The running job calls
 * RunProgressConfig once with its item count, then RunProgressReportStart and RunProgressReportEnd
 * for each item; these record start and end times in DateRangeItem and report through Progress
 * providers. A job can be attached as a sub-job of another, and it then reports through its
 * parent's sub-job callbacks instead of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Bridenia.FW.MvvmTask;
using Bridenia.FW.MvvmTask.ViewModel;

namespace Bridenia.FW.AsynTask.TaskRun
{
    /// <summary>
    /// Only the delegate of the shape given to a constructor is set, and the other three stay null.
    /// So only the matching Run method works: RunAsync() for the parameterless Task delegate,
    /// RunAsync(TArgument) for the one with an argument, and the RunResultAsync pair for the
    /// Task&lt;TResult&gt; delegates.
    /// </summary>
    public class TaskManagement<TArgument, TResult, TProgress> : ITaskManagement<TArgument, TResult, TProgress>
    {
        /// <summary>
        /// Leaves every delegate and CancelToken unset. A derived class using it must set
        /// CancelToken before a run, because InitilizeRun reads CancelToken.Token.
        /// </summary>
        protected TaskManagement()
        {
        }

        /// <summary>
        /// Each public constructor stores its delegate and TaskType, then passes the source through
        /// the CancelToken setter, so a null argument becomes a fresh CancellationTokenSource. Each
        /// one ends with InitializeTask.
        /// </summary>
        public TaskManagement(Func<ITaskManagement<TArgument, TResult, TProgress>, TArgument, Task> task,
            CancellationTokenSource cancelTokenSource = null)
        {
            TaskType = TaskMethodType.TaskWithParameter;
            DoTaskAsync = task;
            CancelToken = cancelTokenSource;

            InitializeTask();
        }

        /// <summary>
        /// Same setup as the constructor above, for a job that takes no argument and returns no
        /// result; it runs only through RunAsync().
        /// </summary>
        public TaskManagement(Func<ITaskManagement<TArgument, TResult, TProgress>, Task> task,
            CancellationTokenSource cancelTokenSource = null)
        {
            TaskType = TaskMethodType.TaskWithouParameter;
            DoTaskWithouParameterAsync = task;
            CancelToken = cancelTokenSource;

            InitializeTask();
        }

        public TaskManagement(Func<ITaskManagement<TArgument, TResult, TProgress>, TArgument, Task<TResult>> task,
            CancellationTokenSource cancelTokenSource = null)
        {
            TaskType = TaskMethodType.TaskResultWithParameter;
            DoTaskResultAsync = task;
            CancelToken = cancelTokenSource;

            InitializeTask();
        }

        public TaskManagement(Func<ITaskManagement<TArgument, TResult, TProgress>, Task<TResult>> task,
            CancellationTokenSource cancelTokenSource = null)
        {
            TaskType = TaskMethodType.TaskResultWithouParameter;
            DoTaskResultWithouParameterAsync = task;
            CancelToken = cancelTokenSource;

            InitializeTask();
        }

        public event EventHandler<EventArgs> SubTaskChanged;

        /// <summary>
        /// The setter turns null into a new source, so the value is never null once set through it.
        /// InitilizeRun replaces a source that is already canceled, so a caller that kept the old
        /// source must read this property again to cancel a new run.
        /// </summary>
        public CancellationTokenSource CancelToken
        {
            get => m_cancelToken;
            set
            {
                if (value == null)
                {
                    m_cancelToken = new CancellationTokenSource();
                }
                else
                {
                    m_cancelToken = value;
                }
            }
        }

        /// <summary>
        /// True from InitializeTask. When false, the report methods still clamp ids, stamp dates
        /// and pass the pause/cancel checkpoint, but they compute no percentage and send nothing to
        /// the providers.
        /// </summary>
        public bool CanReportProgress { get; set; }
        /// <summary>
        /// Keyed by item id, which is 1 up to ItemMax after clamping. A new dictionary replaces it
        /// at the start of each run, and it is also the lock object for the writes made by item
        /// reports.
        /// </summary>
        public Dictionary<int, TaskDateRange> DateRangeItem { get; private set; }
        /// <summary>
        /// Null until the first run ends, while DateStart is set again at each run start.
        /// </summary>
        public DateTime? DateEnd { get; private set; }
        public DateTime DateStart { get; private set; }
        public Func<ITaskManagement<TArgument, TResult, TProgress>, TArgument, Task> DoTaskAsync { get; private set; }

        public Func<ITaskManagement<TArgument, TResult, TProgress>, Task> DoTaskWithouParameterAsync { get; private set; }

        public Func<ITaskManagement<TArgument, TResult, TProgress>, TArgument, Task<TResult>> DoTaskResultAsync { get; private set; }

        public Func<ITaskManagement<TArgument, TResult, TProgress>, Task<TResult>> DoTaskResultWithouParameterAsync { get; private set; }

        /// <summary>
        /// InitilizeRun sets this to true, and the completion handling sets it back to false before
        /// any completion callback runs, so a callback may start the job again. While it is true,
        /// every Run method returns null instead of a task.
        /// </summary>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Read only when a run ends, by SetDateEndItemsStarted, to decide whether a missing item
        /// id can be followed by later started items.
        /// </summary>
        public bool IsParallel { get; set; }

        public bool IsSubTask { get; protected set; }

        /// <summary>
        /// The item count from RunProgressConfig. The report methods clamp every item id into
        /// 1..ItemMax and divide by it to get the percentage.
        /// </summary>
        public int ItemMax { get; private set; }

        /// <summary>
        /// Callbacks set by SetSubTaskMethodsCallback. This instance uses them in place of the
        /// MethodTask ones whenever IsSubTask is true, and it passes them on to any sub-job given
        /// to SetSubTask.
        /// </summary>
        public Action<TaskCompletedEventArgs> MethodSubTaskExecutionCompleted { get; private set; }
        public Action<TaskCompletedEventArgs<object>> MethodSubTaskExecutionCompletedResult { get; private set; }
        public Action<TaskCompletedEventArgs<TResult>> MethodTaskExecutionCompletedResult { get; private set; }
        public Action<DateTime> MethodSubTaskExecutionStarted { get; private set; }
        public Action<TaskProgressConfigEventArgs> MethodSubTaskProgressConfig { get; private set; }
        public Action<TaskProgressChangedEventArgs<object>> MethodSubTaskReportProgressEnd { get; private set; }
        public Action<TaskProgressChangedEventArgs<object>> MethodSubTaskReportProgressStart { get; private set; }

        /// <summary>
        /// Callbacks from SetMethodsCallback for a job that is not a sub-job. The completion ones
        /// are called directly on the thread the completion continuation runs on.
        /// </summary>
        public Action<TaskCompletedEventArgs> MethodTaskExecutionCompleted { get; private set; }
        public Action<TaskProgressConfigEventArgs> MethodTaskProgressConfig { get; private set; }
        public Action<TaskProgressChangedEventArgs<TProgress>> MethodTaskReportProgressEnd { get; private set; }
        public Action<TaskProgressChangedEventArgs<TProgress>> MethodTaskReportProgressStart { get; private set; }

        /// <summary>
        /// Read by the pause/cancel checkpoint at each item start. It is cleared at run start, by
        /// Cancel and when a run ends.
        /// </summary>
        public bool Pause { get; set; }

        /// <summary>
        /// When set, the completion continuation runs on this scheduler, so a main job's completion
        /// callbacks run there. When null, ContinueWith uses the scheduler current at the time of
        /// the Run call.
        /// </summary>
        public TaskScheduler Scheduler { get; set; }

        /// <summary>
        /// WaitingForActivation after construction, then Created from run start until the run ends,
        /// then Canceled, Faulted or RanToCompletion; no code here sets Running.
        /// </summary>
        public TaskStatus Status { get; private set; }

        public TaskMethodType TaskType { get; private set; }

        /// <summary>
        /// Type arguments of the current sub-job, recorded by SetSubTask so that the reflection in
        /// TryGetPropertyValueSubTask and TrySetPropertyValueSubTask can build the closed interface
        /// type. All three are null when there is no sub-job.
        /// </summary>
        public Type TSubArgumentType { get; private set; }

        public Type TSubProgressType { get; private set; }

        public Type TSubResultType { get; private set; }

        /// <summary>
        /// SetSubTaskMethodsCallback builds the SubTask providers, which are used for reports while
        /// IsSubTask is true; SetMethodsCallback builds the Task providers for the other case.
        /// Reports call them without a null check, so the matching setter must run before any
        /// report while CanReportProgress is true.
        /// </summary>
        protected IProgress<TaskProgressChangedEventArgs<object>> ProviderSubTaskProgressEnd { get; private set; }

        protected IProgress<TaskProgressChangedEventArgs<object>> ProviderSubTaskProgressStart { get; private set; }
        protected IProgress<TaskProgressChangedEventArgs<TProgress>> ProviderTaskProgressEnd { get; private set; }

        protected IProgress<TaskProgressChangedEventArgs<TProgress>> ProviderTaskProgressStart { get; private set; }

        /// <summary>
        /// A CancellationTokenSource's token can always be canceled, so this branch runs whenever
        /// the source is set. Pause is cleared along with the cancel request, so the job is not
        /// left flagged as paused, and the running job sees the request at its next item start.
        /// </summary>
        public void Cancel()
        {
            if (CancelToken.Token.CanBeCanceled)
            {
                Pause = false;
                CancelToken.Cancel();
            }
        }

        public object GetSubTask()
        {
            return m_subTask;
        }

        /// <summary>
        /// Returns the stored sub-job as the interface with the given type arguments. It returns
        /// null when there is no sub-job, or when the sub-job was attached with other type
        /// arguments: the cast then throws InvalidCastException, which the catch turns into null.
        /// For example, a TaskManagement&lt;int, string, int&gt; sub-job asked for as &lt;int, int,
        /// int&gt; comes back null.
        /// </summary>
        public ITaskManagement<TSubArgument, TSubResult, TSubProgress>
            GetSubTask<TSubArgument, TSubResult, TSubProgress>()
        {
            try
            {
                if (m_subTask == null)
                {
                    return null;
                }

                return (ITaskManagement<TSubArgument, TSubResult, TSubProgress>)m_subTask;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// IsBusy is checked and state is reset before the delegate is called, so the job's own
        /// code sees IsBusy true and a fresh DateRangeItem. The returned task is the unwrapped
        /// continuation. It ends only after TaskCompleted has run, with the job's cancellation or
        /// exception, or with the exception from a completion callback if one throws.
        /// </summary>
        public Task RunAsync()
        {
            if (IsBusy)
            {
                return null;
            }

            // Taken once and passed to both InitilizeRun and the completion handling, so DateStart
            // matches the start time in the completed event arguments.
            var dtStart = DateTime.Now;

            InitilizeRun(dtStart);
            Task task;
            try
            {
                task = DoTaskWithouParameterAsync(this);
            }
            catch
            {
                // A delegate of another shape is null, and one may throw before it returns a
                // task: no run is under way, so the job is not left busy.
                IsBusy = false;
                throw;
            }
            if (Scheduler == null)
            {
                // Completion handling is attached as a continuation, so IsBusy, Status and the
                // callbacks are updated after the job ends, on Scheduler when one is given; the
                // task returned ends with the job's own outcome once that handling is done.
                task = task.ContinueWith(t => { TaskCompleted(t, dtStart); return t; }).Unwrap();
            }
            else
            {
                task = task.ContinueWith(t => { TaskCompleted(t, dtStart); return t; }, Scheduler).Unwrap();
            }

            return task;
        }

        /// <summary>
        /// Same flow as RunAsync(), for the delegate that takes an argument; parameter is passed to
        /// it unchanged.
        /// </summary>
        public Task RunAsync(TArgument parameter)
        {

            if (IsBusy)
            {
                return null;
            }

            var dtStart = DateTime.Now;

            InitilizeRun(dtStart);
            Task task;
            try
            {
                task = DoTaskAsync(this, parameter);
            }
            catch
            {
                IsBusy = false;
                throw;
            }
            if (Scheduler == null)
            {
                task = task.ContinueWith(t => { TaskCompleted(t, dtStart); return t; }).Unwrap();
            }
            else
            {
                task = task.ContinueWith(t => { TaskCompleted(t, dtStart); return t; }, Scheduler).Unwrap();
            }

            return task;

        }

        /// <summary>
        /// Casts the argument for callers that hold it as object. A value of another type throws
        /// InvalidCastException, and null throws when TArgument is a value type; both happen before
        /// any state is touched.
        /// </summary>
        public Task RunAsync(Object parameter)
        {

            return RunAsync((TArgument)parameter);

        }

        /// <summary>
        /// Result form of RunAsync(). The continuation calls TaskCompletedResult, which also hands
        /// the result to the result callbacks, and the unwrapped task carries the job's TResult.
        /// </summary>
        public Task<TResult> RunResultAsync()
        {
            if (IsBusy)
            {
                return null;
            }

            var dtStart = DateTime.Now;

            InitilizeRun(dtStart);
            Task<TResult> task;
            try
            {
                task = DoTaskResultWithouParameterAsync(this);
            }
            catch
            {
                IsBusy = false;
                throw;
            }
            if (Scheduler == null)
            {
                task = task.ContinueWith(t => { TaskCompletedResult(t, dtStart); return t; }).Unwrap();
            }
            else
            {
                task = task.ContinueWith(t => { TaskCompletedResult(t, dtStart); return t; }, Scheduler).Unwrap();
            }

            return task;

        }

        /// <summary>
        /// Result form that takes an argument; it follows the same flow as RunResultAsync().
        /// </summary>
        public Task<TResult> RunResultAsync(TArgument parameter)
        {

            if (IsBusy)
            {
                return null;
            }

            var dtStart = DateTime.Now;

            InitilizeRun(dtStart);
            Task<TResult> task;
            try
            {
                task = DoTaskResultAsync(this, parameter);
            }
            catch
            {
                IsBusy = false;
                throw;
            }
            if (Scheduler == null)
            {
                task = task.ContinueWith(t => { TaskCompletedResult(t, dtStart); return t; }).Unwrap();
            }
            else
            {
                task = task.ContinueWith(t => { TaskCompletedResult(t, dtStart); return t; }, Scheduler).Unwrap();
            }


            return task;

        }

        /// <summary>
        /// Object form of the call above, with the same cast rules as RunAsync(object).
        /// </summary>
        public Task<TResult> RunResultAsync(object parameter)
        {

            return RunResultAsync((TArgument)parameter);

        }

        /// <summary>
        /// Must run with the item count before the per-item reports, because they clamp ids to
        /// 1..ItemMax and divide by it. The count goes to the sub-job config callback when
        /// IsSubTask is true, and otherwise to the job's own; a missing callback is skipped.
        /// </summary>
        public void RunProgressConfig(int itemMax)
        {
            ItemMax = itemMax;

            if (IsSubTask)
            {
                if (MethodSubTaskProgressConfig != null)
                {
                    MethodSubTaskProgressConfig(new TaskProgressConfigEventArgs(itemMax));
                }
            }
            else
            {
                if (MethodTaskProgressConfig != null)
                {
                    MethodTaskProgressConfig(new TaskProgressConfigEventArgs(itemMax));
                }
            }
        }

        /// <summary>
        /// Derives a percentage from the item's position and forwards it to the overload that takes
        /// one. Ids below 1 become 1 and ids past ItemMax become ItemMax. With ItemMax 8, item 3
        /// gives 100 * 3 / 8 = 37.5, truncated to 37, and item 12 is clamped to 8 and gives 100.
        /// </summary>
        public virtual void RunProgressReportEnd(int itemId, string name = null, TProgress userState = default)
        {
            var percentage = 0;

            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }

            if (CanReportProgress)
            {
                percentage = (int)(MAX_PROGRESS * ((double)itemId / ItemMax));
            }

            RunProgressReportEnd(percentage, itemId, name, userState);
        }

        /// <summary>
        /// Same as the overload above, but it binds when the user state's static type is not
        /// TProgress. The state is cast to TProgress later if this is not a sub-job.
        /// </summary>
        public virtual void RunProgressReportEnd(int itemId, string name = null, object userState = null)
        {
            var percentage = 0;

            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }

            if (CanReportProgress)
            {
                percentage = (int)(MAX_PROGRESS * ((double)itemId / ItemMax));
            }

            RunProgressReportEnd(percentage, itemId, name, userState);
        }

        /// <summary>
        /// Takes the percentage as given, clamped to 0..100, so 130 is sent as 100. It stamps the
        /// item's end time and reports through the sub-job end provider or the job's own. The date
        /// is stamped whether or not CanReportProgress is set.
        /// </summary>
        public virtual void RunProgressReportEnd(int percentage, int itemId, string name, TProgress userState = default)
        {

            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }
            var dateEnd = DateTime.Now;
            SetDateEndItem(itemId, dateEnd);
            
            if (CanReportProgress)
            {
                if (percentage < 0)
                {
                    percentage = 0;
                }
                else if (percentage > MAX_PROGRESS)
                {
                    percentage = MAX_PROGRESS;
                }

                if (IsSubTask)
                {
                    // The time just stamped is reported, so the dictionary, which items of a
                    // parallel job write from several threads, is not read here.
                    ProviderSubTaskProgressEnd.Report(new TaskProgressChangedEventArgs<object>(percentage, itemId, name,
                        dateEnd, userState));
                }
                else
                {
                    ProviderTaskProgressEnd.Report(new TaskProgressChangedEventArgs<TProgress>(percentage, itemId,
                        name, dateEnd, userState));
                }
            }
        }

        /// <summary>
        /// Object-state form. For a job that is not a sub-job the state is cast to TProgress, so it
        /// must be a TProgress value, or null when TProgress is a reference type.
        /// </summary>
        public virtual void RunProgressReportEnd(int percentage, int itemId, string name, object userState = null)
        {
            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }
            var dateEnd = DateTime.Now;
            SetDateEndItem(itemId, dateEnd);

            if (CanReportProgress)
            {
                if (percentage < 0)
                {
                    percentage = 0;
                }
                else if (percentage > MAX_PROGRESS)
                {
                    percentage = MAX_PROGRESS;
                }

                if (IsSubTask)
                {
                    ProviderSubTaskProgressEnd.Report(new TaskProgressChangedEventArgs<object>(percentage, itemId, name,
                        dateEnd, userState));
                }
                else
                {
                    ProviderTaskProgressEnd.Report(new TaskProgressChangedEventArgs<TProgress>(percentage, itemId,
                        name, dateEnd, (TProgress)userState));
                }
            }
        }

        /// <summary>
        /// Start counterpart of RunProgressReportEnd, with the same clamping and percentage. With
        /// ItemMax 4, item 1 starts at 25 and item 4 starts at 100, because the percentage reflects
        /// the item's own position rather than the number of items finished.
        /// </summary>
        public virtual void RunProgressReportStart(int itemId, string name = null,
            TProgress userState = default)
        {
            var percentage = 0;

            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }

            if (CanReportProgress)
            {
                percentage = (int)(MAX_PROGRESS * ((double)itemId / ItemMax));
            }

            RunProgressReportStart(percentage, itemId, name, userState);
        }

        public virtual void RunProgressReportStart(int itemId, string name = null, object userState = null)
        {
            var percentage = 0;

            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }

            if (CanReportProgress)
            {
                percentage = (int)(MAX_PROGRESS * ((double)itemId / ItemMax));
            }

            RunProgressReportStart(percentage, itemId, name, userState);
        }

        /// <summary>
        /// The item's start time is stamped before the pause/cancel checkpoint, so an item held
        /// there already has its start recorded. The report is sent only once the checkpoint
        /// returns.
        /// </summary>
        public virtual void RunProgressReportStart(int percentage, int itemId, string name, TProgress userState)
        {

            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }

            var dateStart = DateTime.Now;
            SetDateStartItem(itemId, dateStart);
            // Each item start is a checkpoint, and the only one: Pause and Cancel are seen only as
            // items begin.
            TaskManagementHelper.CheckTaskPauseCancel(this, 5000, true);

            if (CanReportProgress)
            {
                if (percentage < 0)
                {
                    percentage = 0;
                }
                else if (percentage > MAX_PROGRESS)
                {
                    percentage = MAX_PROGRESS;
                }

                if (IsSubTask)
                {
                    ProviderSubTaskProgressStart.Report(new TaskProgressChangedEventArgs<object>(percentage, itemId,
                        name, dateStart, userState));
                }
                else
                {
                    ProviderTaskProgressStart.Report(new TaskProgressChangedEventArgs<TProgress>(percentage, itemId,
                        name, dateStart, userState));
                }
            }
        }

        /// <summary>
        /// Object-state form of the start report. As in the object-state end report, the state is
        /// cast to TProgress for a job that is not a sub-job.
        /// </summary>
        public virtual void RunProgressReportStart(int percentage, int itemId, string name, object userState)
        {

            if (itemId <= 0)
            {
                itemId = 1;
            }
            else if (itemId > ItemMax)
            {
                itemId = ItemMax;
            }

            var dateStart = DateTime.Now;
            SetDateStartItem(itemId, dateStart);
            TaskManagementHelper.CheckTaskPauseCancel(this, 5000, true);

            if (CanReportProgress)
            {
                if (itemId < 0)
                {
                    itemId = 0;
                }
                else if (itemId > ItemMax)
                {
                    itemId = ItemMax;
                }

                if (percentage < 0)
                {
                    percentage = 0;
                }
                else if (percentage > MAX_PROGRESS)
                {
                    percentage = MAX_PROGRESS;
                }

                if (IsSubTask)
                {
                    ProviderSubTaskProgressStart.Report(new TaskProgressChangedEventArgs<object>(percentage, itemId,
                        name, dateStart, userState));
                }
                else
                {
                    ProviderTaskProgressStart.Report(new TaskProgressChangedEventArgs<TProgress>(percentage, itemId,
                        name, dateStart, (TProgress)userState));
                }
            }
        }

        /// <summary>
        /// Chooses which callbacks and providers the report and completion methods use; SetSubTask
        /// sets it to true on the child.
        /// </summary>
        public void SetIsSubTask(bool isSubTask)
        {
            IsSubTask = isSubTask;
        }

        /// <summary>
        /// Stores the callbacks for a job that is not a sub-job and builds its two progress
        /// providers. Progress&lt;T&gt; captures the SynchronizationContext current at construction
        /// and posts each report to it, so calling this on a UI thread delivers start and end
        /// reports there. A null handler still gets a provider whose reports go nowhere, so report
        /// calls need no null checks.
        /// </summary>
        public void SetMethodsCallback(Action<TaskCompletedEventArgs> methodCompleted,
            Action<TaskCompletedEventArgs<TResult>> methodCompletedResult,
            Action<TaskProgressConfigEventArgs> methodProgressConfig,
            Action<TaskProgressChangedEventArgs<TProgress>> methodReportProgressStart,
            Action<TaskProgressChangedEventArgs<TProgress>> methodReportProgressEnd)
        {

            MethodTaskExecutionCompleted = methodCompleted;
            MethodTaskExecutionCompletedResult = methodCompletedResult;
            MethodTaskProgressConfig = methodProgressConfig;
            MethodTaskReportProgressEnd = methodReportProgressEnd;
            MethodTaskReportProgressStart = methodReportProgressStart;

            if (methodReportProgressStart == null)
            {
                ProviderTaskProgressStart = new Progress<TaskProgressChangedEventArgs<TProgress>>();
            }
            else
            {
                ProviderTaskProgressStart = new Progress<TaskProgressChangedEventArgs<TProgress>>(methodReportProgressStart);
            }

            if (methodReportProgressEnd == null)
            {
                ProviderTaskProgressEnd = new Progress<TaskProgressChangedEventArgs<TProgress>>();
            }
            else
            {
                ProviderTaskProgressEnd = new Progress<TaskProgressChangedEventArgs<TProgress>>(methodReportProgressEnd);
            }
        }

        /// <summary>
        /// Works like SetMethodsCallback, for the callbacks used while this instance reports as a
        /// sub-job or hands them to its own sub-job. The started callback is called at each run
        /// start of a sub-job.
        /// </summary>
        public void SetSubTaskMethodsCallback(Action<DateTime> methodStarted,
            Action<TaskCompletedEventArgs> methodCompleted,
            Action<TaskCompletedEventArgs<object>> methodCompletedResult,
            Action<TaskProgressConfigEventArgs> methodProgressConfig,
            Action<TaskProgressChangedEventArgs<object>> methodReportProgressStart,
            Action<TaskProgressChangedEventArgs<object>> methodReportProgressEnd)
        {
            // Kept for SetSubTask: a sub-job set later from a job's thread reports on this context.
            m_subTaskContext = SynchronizationContext.Current;
            MethodSubTaskExecutionStarted = methodStarted;
            MethodSubTaskExecutionCompleted = methodCompleted;
            MethodSubTaskExecutionCompletedResult = methodCompletedResult;
            MethodSubTaskProgressConfig = methodProgressConfig;
            MethodSubTaskReportProgressEnd = methodReportProgressEnd;
            MethodSubTaskReportProgressStart = methodReportProgressStart;

            if (methodReportProgressStart == null)
            {
                ProviderSubTaskProgressStart = new Progress<TaskProgressChangedEventArgs<object>>();
            }
            else
            {
                ProviderSubTaskProgressStart =
                    new Progress<TaskProgressChangedEventArgs<object>>(methodReportProgressStart);
            }

            if (methodReportProgressEnd == null)
            {
                ProviderSubTaskProgressEnd = new Progress<TaskProgressChangedEventArgs<object>>();
            }
            else
            {
                ProviderSubTaskProgressEnd = new Progress<TaskProgressChangedEventArgs<object>>(methodReportProgressEnd);
            }
        }

        /// <summary>
        /// Attaches a sub-job, or detaches it when given null, records its type arguments and
        /// raises SubTaskChanged in both cases. The child is marked as a sub-job and receives this
        /// instance's sub-job callbacks twice: as its own main callbacks, with no progress
        /// handlers, and as its sub-job callbacks. A sub-job that the child attaches in turn
        /// therefore reports to the same handlers. A replaced sub-job is left as it was.
        /// </summary>
        public void SetSubTask<TSubArgument, TSubResult, TSubProgress>(
            ITaskManagement<TSubArgument, TSubResult, TSubProgress> subTask)
        {
            m_subTask = subTask;

            if (m_subTask == null)
            {
                TSubArgumentType = null;
                TSubProgressType = null;
                TSubResultType = null;
            }
            else
            {
                subTask.SetIsSubTask(true);
                TSubArgumentType = typeof(TSubArgument);
                TSubProgressType = typeof(TSubProgress);
                TSubResultType = typeof(TSubResult);

                subTask.SetMethodsCallback(MethodSubTaskExecutionCompleted, null, MethodSubTaskProgressConfig, null,
                    null);
                // The parent passes on its sub-job callbacks as they stand now;
                // SetSubTaskMethodsCallback must be called on the parent before SetSubTask, or the
                // child is wired to null handlers. The child's progress is set up on the context
                // the parent's callbacks were given on, so its reports reach them there, in order,
                // even when the sub-job is set from a job's pool thread.
                var context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(m_subTaskContext);
                subTask.SetSubTaskMethodsCallback(MethodSubTaskExecutionStarted, MethodSubTaskExecutionCompleted,
                    MethodSubTaskExecutionCompletedResult, MethodSubTaskProgressConfig, MethodSubTaskReportProgressStart,
                    MethodSubTaskReportProgressEnd);
                // The caller's context is put back, so only the child's Progress objects built
                // above capture the swapped one.
                SynchronizationContext.SetSynchronizationContext(context);
            }

            OnSubTaskChanged();
        }

        /// <summary>
        /// Reads a sub-job property by the name taken from the expression, using reflection on
        /// ITaskManagement closed with the recorded sub-job types. DateRangeItem is handled
        /// separately: index picks the item, and isDateStart chooses its start or end time. The
        /// default index -1 never matches, since item ids are at least 1, so that call returns
        /// false. Any failure, such as a name the interface does not declare, ends in the catch
        /// with value null and false.
        /// </summary>
        public bool TryGetPropertyValueSubTask(
            Expression<Func<ITaskManagement<TArgument, TResult, TProgress>, object>> propertyExpression, ref object value, int index = -1, bool isDateStart = true)
        {
            value = null;

            try
            {

                // Built only to get DateRangeItem's name in the same form as the caller's
                // expression, for the comparison below.
                var dateRangeItemExpression = (Expression<Func<ITaskManagement<TArgument, TResult, TProgress>, object>>)(t => t.DateRangeItem);

                var obj = GetSubTask();

                if (obj != null)
                {
                    var nameProp = ViewModelHelper.GetPropertyName(propertyExpression);

                    var subTaskType = typeof(ITaskManagement<,,>).MakeGenericType(TSubArgumentType, TSubResultType,
                        TSubProgressType);

                    var propertyInfo = subTaskType.GetProperty(nameProp);

                    if (nameProp == ViewModelHelper.GetPropertyName(dateRangeItemExpression))
                    {
                        var dateRanges = propertyInfo.GetValue(obj) as Dictionary<int, TaskDateRange>;
                        if (dateRanges != null)
                        {
                            if (dateRanges.ContainsKey(index))
                            {
                                if (isDateStart)
                                {
                                    value = dateRanges[index].DateStart;
                                }
                                else
                                {
                                    value = dateRanges[index].DateEnd;
                                }

                                return true;
                            }
                        }
                    }
                    else
                    {
                        value = propertyInfo.GetValue(obj);
                        return true;
                    }
                }

                return false;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a sub-job property found by name in the same way. No sub-job, a property the
        /// interface gives no setter, or a value of the wrong type all result in false.
        /// </summary>
        public bool TrySetPropertyValueSubTask(
            Expression<Func<ITaskManagement<TArgument, TResult, TProgress>, object>> propertyExpression, object value)
        {

            try
            {
                var obj = GetSubTask();

                if (obj != null)
                {
                    var subTaskType = typeof(ITaskManagement<,,>).MakeGenericType(TSubArgumentType, TSubResultType,
                        TSubProgressType);
                    var propertyInfo = subTaskType.GetProperty(ViewModelHelper.GetPropertyName(propertyExpression));

                    propertyInfo.SetValue(obj, value);

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs before the job's delegate is invoked. The sub-job started callback comes first and
        /// is called directly on the caller's thread. A source that is already canceled is
        /// replaced, so a cancel from an earlier run does not carry into this one, and replacing
        /// DateRangeItem drops the earlier run's timings.
        /// </summary>
        protected void InitilizeRun(DateTime dtStart)
        {
            DateStart = dtStart;
            if (IsSubTask && MethodSubTaskExecutionStarted != null)
            {
                MethodSubTaskExecutionStarted(dtStart);
            }

            DateRangeItem = new Dictionary<int, TaskDateRange>();
            Pause = false;
            Status = TaskStatus.Created;
            IsBusy = true;

            if (CancelToken.Token.IsCancellationRequested)
            {
                CancelToken = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// Runs as the continuation of RunAsync. IsBusy, Pause and DateEnd are set, and items left
        /// open get the run's end time, all before any callback, so callbacks see the final state.
        /// The outcome checks go in the order canceled, faulted, completed; IsCompleted is also
        /// true for the first two, so the last branch means the job ran to completion. A main job's
        /// callback is called directly, while a sub-job's goes through ExecuteSync and is waited
        /// for, so the returned task does not end before it.
        /// </summary>
        protected void TaskCompleted(Task task, DateTime dateStart)
        {
            var dtEnd = DateTime.Now;

            Pause = false;
            IsBusy = false;
            DateEnd = dtEnd;
            SetDateEndItemsStarted(dtEnd);

            if (task.IsCanceled)
            {
                Status = TaskStatus.Canceled;

                if (IsSubTask)
                {
                    ExecuteSync(MethodSubTaskExecutionCompleted,
                        new TaskCompletedEventArgs(null, true, false, dateStart, dtEnd)).Wait();
                }
                else
                {
                    if (MethodTaskExecutionCompleted != null)
                    {
                        MethodTaskExecutionCompleted(new TaskCompletedEventArgs(null, true, false, dateStart, dtEnd));
                    }
                }
            }
            else if (task.IsFaulted)
            {
                Status = TaskStatus.Faulted;
                if (IsSubTask)
                {
                    ExecuteSync(MethodSubTaskExecutionCompleted,
                        new TaskCompletedEventArgs(task.Exception, false, false, dateStart, dtEnd)).Wait();
                }
                else
                {
                    if (MethodTaskExecutionCompleted != null)
                    {
                        MethodTaskExecutionCompleted(new TaskCompletedEventArgs(task.Exception, false, false, dateStart,
                            dtEnd));
                    }
                }
            }
            else if (task.IsCompleted)
            {
                this.Status = TaskStatus.RanToCompletion;
                if (this.IsSubTask)
                {
                    this.ExecuteSync(this.MethodSubTaskExecutionCompleted,
                        new TaskCompletedEventArgs(null, false, true, dateStart, dtEnd)).Wait();
                }
                else
                {
                    if (this.MethodTaskExecutionCompleted != null)
                    {
                        this.MethodTaskExecutionCompleted(new TaskCompletedEventArgs(null, false, true, dateStart,
                            dtEnd));
                    }
                }
            }
        }

        /// <summary>
        /// Same as TaskCompleted for result-returning runs, except that on success the result
        /// callbacks are used: the sub-job one gets the result boxed as object, and the main one
        /// gets it typed. The plain completed callback is called only when the run is canceled or
        /// faulted. Reading task.Result there neither blocks nor throws, because that branch is
        /// reached only when the job ran to completion.
        /// </summary>
        protected void TaskCompletedResult(Task<TResult> task, DateTime dateStart)
        {
            var dtEnd = DateTime.Now;

            Pause = false;
            IsBusy = false;
            DateEnd = dtEnd;

            SetDateEndItemsStarted(dtEnd);

            if (task.IsCanceled)
            {
                Status = TaskStatus.Canceled;

                if (IsSubTask)
                {
                    ExecuteSync(MethodSubTaskExecutionCompleted,
                        new TaskCompletedEventArgs(null, true, false, dateStart, dtEnd)).Wait();
                }
                else
                {
                    if (MethodTaskExecutionCompleted != null)
                    {
                        MethodTaskExecutionCompleted(new TaskCompletedEventArgs(null, true, false, dateStart, dtEnd));
                    }
                }
            }
            else if (task.IsFaulted)
            {
                Status = TaskStatus.Faulted;
                if (IsSubTask)
                {
                    ExecuteSync(MethodSubTaskExecutionCompleted,
                        new TaskCompletedEventArgs(task.Exception, false, false, dateStart, dtEnd)).Wait();
                }
                else
                {
                    if (MethodTaskExecutionCompleted != null)
                    {
                        MethodTaskExecutionCompleted(new TaskCompletedEventArgs(task.Exception, false, false, dateStart,
                            dtEnd));
                    }
                }
            }
            else if (task.IsCompleted)
            {
                Status = TaskStatus.RanToCompletion;
                if (IsSubTask)
                {
                    ExecuteSync(MethodSubTaskExecutionCompletedResult,
                        new TaskCompletedEventArgs<object>(null, false, true, dateStart, dtEnd, task.Result)).Wait();
                }
                else
                {
                    if (MethodTaskExecutionCompletedResult != null)
                    {
                        MethodTaskExecutionCompletedResult(new TaskCompletedEventArgs<TResult>(null, false, true,
                            dateStart, dtEnd, task.Result));
                    }
                }
            }
        }

        /// <summary>
        /// Held as object because its type arguments can differ from this instance's;
        /// TSubArgumentType and the other two properties record them.
        /// </summary>
        private object m_subTask;
        /// <summary>
        /// The context current when SetSubTaskMethodsCallback ran. If that thread had none, it is
        /// null, and a child's providers then post reports to the thread pool.
        /// </summary>
        private SynchronizationContext m_subTaskContext;
        private CancellationTokenSource m_cancelToken;
        /// <summary>
        /// Upper bound of a reported percentage.
        /// </summary>
        private const int MAX_PROGRESS = 100;
        /// <summary>
        /// Runs the callback in a task started by Task.Factory.StartNew after a 5 ms sleep, and
        /// returns a task that ends when the callback does. An exception from the callback faults
        /// that task, so the caller's Wait rethrows it inside an AggregateException.
        /// </summary>
        private async Task ExecuteSync(Action<TaskCompletedEventArgs> actionMethod, TaskCompletedEventArgs e)
        {

            await Task.Factory.StartNew(() =>
            {
                Thread.Sleep(5);
                if (actionMethod != null)
                {
                    actionMethod(e);
                }

            });
        }

        /// <summary>
        /// Generic form used for the result callbacks, with the same behaviour.
        /// </summary>
        private async Task ExecuteSync<T>(Action<TaskCompletedEventArgs<T>> actionMethod, TaskCompletedEventArgs<T> e)
        {

            await Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(5);
                    if (actionMethod != null)
                    {
                        actionMethod(e);
                    }

                });

        }

        /// <summary>
        /// Shared tail of the public constructors.
        /// </summary>
        private void InitializeTask()
        {
            DateRangeItem = new Dictionary<int, TaskDateRange>();
            Status = TaskStatus.WaitingForActivation;
            CanReportProgress = true;
        }

        /// <summary>
        /// Raised after each SetSubTask, including one that detaches the sub-job.
        /// </summary>
        private void OnSubTaskChanged()
        {
            SubTaskChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Records an item's end time. An end for an item that never reported a start adds a range
        /// that starts and ends at the same moment, since callers always pass a value.
        /// </summary>
        private void SetDateEndItem(int itemId, DateTime? dateEnd)
        {
            // The items of a parallel job report from several threads at once.
            lock (DateRangeItem)
            {
                if (DateRangeItem.ContainsKey(itemId))
                {
                    DateRangeItem[itemId].DateEnd = dateEnd;
                }
                else
                {
                    DateRangeItem.Add(itemId, new TaskDateRange(dateEnd.HasValue ? dateEnd.Value : DateTime.Now, dateEnd));
                }
            }
        }

        /// <summary>
        /// Gives every item that started but has not ended the run's end time, checking ids from 1
        /// to ItemMax. A job not marked IsParallel stops at the first id with no entry, while a
        /// parallel job checks every id. With ItemMax 5, items 1 and 2 started and only item 1
        /// ended: item 2 gets the end time, and a sequential job stops at id 3. No lock is taken;
        /// this is called only from the completion handling.
        /// </summary>
        private void SetDateEndItemsStarted(DateTime? dateEnd)
        {
            if (dateEnd == null)
            {
                return;
            }

            for (int i = 1; i <= ItemMax; i++)
            {
                if (DateRangeItem.ContainsKey(i))
                {
                    if (DateRangeItem[i].DateEnd == null)
                    {
                        DateRangeItem[i].DateEnd = dateEnd;
                    }
                }
                else
                {
                    if (!IsParallel)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Records an item's start time. A second start for the same id overwrites DateStart but
        /// leaves any DateEnd already stored.
        /// </summary>
        private void SetDateStartItem(int itemId, DateTime dateStart)
        {
            lock (DateRangeItem)
            {
                if (DateRangeItem.ContainsKey(itemId))
                {
                    DateRangeItem[itemId].DateStart = dateStart;
                }
                else
                {
                    DateRangeItem.Add(itemId, new TaskDateRange(dateStart, null));
                }
            }
        }
    }
}
