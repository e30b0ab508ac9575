using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Bridenia.FW.AsynTask.TaskRun
{
    ///<summary>
    /// Class management asyncronus task
    ///</summary>
    public class TaskManagement<TArgument, TResult> : TaskManagement<TArgument, TResult, string>
    {

        ///<summary>
        /// NO CALL THIS CONSTRUCTOR: Only derived types may call this constructor.
        ///</summary>
        protected TaskManagement() : base() { }

        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<TArgument, TResult, string>, TArgument, Task> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        {}

        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<TArgument, TResult, string>, Task> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        {}

        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<TArgument, TResult, string>, TArgument, Task<TResult>> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        {}

        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<TArgument, TResult, string>, Task<TResult>> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        {}
    }

    ///<summary>
    ///Class management asyncronus task
    ///</summary>
    public class TaskManagement<T> : TaskManagement<T, T, T>
    {
        ///<summary>
        /// NO CALL THIS CONSTRUCTOR: Only derived types may call this constructor.
        ///</summary>
        protected TaskManagement() : base() { }

        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<T, T, T>, T, Task> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        { }

        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<T, T, T>, Task> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        {}

        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<T, T, T>, T, Task<T>> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        {}


        ///<summary>
        /// Constructor for management asyncronus task
        ///</summary>
        public TaskManagement(Func<ITaskManagement<T, T, T>, Task<T>> task, CancellationTokenSource cancelTokenSource = null)
            : base(task, cancelTokenSource)
        {}
    }

    ///<summary>
    /// General tools to do tasks
    ///</summary>
    public class TaskManagementHelper
    {
        /// <summary>
        /// Verify is task asking to pause or cancel. In Cancel is throw exception
        /// </summary>
        public static void CheckTaskPauseCancel<TArgument, TResult, TProgress>(ITaskManagement<TArgument, TResult, TProgress> task, int millisecondsCheck = 5000, bool checkCancel = true)
        {
           try
           {

                // A null task returns without error, so callers may pass an optional task
                // reference.
                if (task == null) return;
                // Any interval under one second is raised to 1000 ms, so a paused task polls at
                // most once a second; zero or a negative value does not turn the wait into a busy
                // loop.
                if (millisecondsCheck < 1000) millisecondsCheck = 1000;
                // Cancellation is checked before waiting, so a task that was cancelled while
                // running does not first sleep through a pause.
                if (checkCancel)
                    task.CancelToken.Token.ThrowIfCancellationRequested();

                // This blocks the calling thread with Thread.Sleep rather than awaiting, so a
                // paused job keeps its thread-pool thread until Pause turns false.
                while (task.Pause)
                    Thread.Sleep(millisecondsCheck);

                // Cancellation is checked again after the pause, because a cancel requested during
                // the pause is not seen inside the sleep loop.
                if (checkCancel)
                    task.CancelToken.Token.ThrowIfCancellationRequested();
            }
            catch { throw; }
        }


        /// <summary>
        /// Generate Id with random value
        /// </summary>
        public static string GenerateId()
        {
            // The product starts at 1, and every factor is byte + 1 (1 to 256), so no factor is
            // ever zero; the long wraps silently on overflow in the default unchecked context.
            long i = 1;
            foreach (byte bteByte in Guid.NewGuid().ToByteArray())
            {
                // For example, the bytes 3 and 0 give 1 * 4 * 1 = 4; sixteen bytes of up to 256
                // each overflow a long, so the value wraps rather than growing.
                i *= bteByte + 1;
            }

            // Subtracting the current ticks mixes in the time; the "x" format of a negative long
            // prints its two's-complement hex, so the text is 1 to 16 hex digits with no sign.
            return string.Format("{0:x}", (i - DateTime.Now.Ticks));
        }



        /// <summary>
        /// Convert exception to string
        /// </summary>
        public static System.Text.StringBuilder ToStringException(string message, System.Exception ex, Boolean writeHeader = true)
        {
            // Everything is written into this builder, which is returned even when formatting
            // fails partway.
            System.Text.StringBuilder sbHistory = new System.Text.StringBuilder();

            // This is always true, so the loop below always walks the full InnerException chain.
            Boolean displayNestedInfo = true;
            string line = "---------------------";
            string lineStart = "********** Start Exception **********";
            string lineEnd = "*********** End Exception ***********";

            try
            {
                if (writeHeader)
                {
                    sbHistory.AppendLine(lineStart);
                    sbHistory.AppendLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }

                if (!string.IsNullOrWhiteSpace(message))
                {
                    sbHistory.AppendLine(message);
                }

                if (ex == null)
                {
                    sbHistory.AppendLine("Without exception information").AppendLine();
                }
                else
                {
                   
                    Int32 count = 1;
                    Exception ex2 = ex;
       
                    // In the case of aggregate exceptions, get the main information
                    AggregateException flattened = null;
                    if (ex2 is AggregateException)
                    {
                        // Get all the inner exceptions.
                        ex2 = flattened = ((AggregateException)ex2).Flatten();
                    }

                    while (ex2 != null)
                    {
                        // Count starts at 1, so the outer exception is "Exception No.: 1" and each
                        // inner level adds one.
                        sbHistory.AppendLine()
                           .AppendFormat("Exception No.: {0} ", count)
                           .AppendLine(line);
                        sbHistory.AppendLine(ex2.Message);
                        sbHistory.AppendFormat("Type:   {0}", ex2.GetType().FullName).AppendLine();
                        if (!string.IsNullOrEmpty(ex2.Source))
                        {
                            sbHistory.AppendFormat("Source: {0}", ex2.Source).AppendLine();
                        }
                        // TargetSite can be null, for example on an exception that was created but
                        // never thrown, so that line is written only when it is present.
                        if (ex2.TargetSite != null)
                        {
                            sbHistory.AppendFormat("Target: {0}", ex2.TargetSite).AppendLine();
                        }
                        if (displayNestedInfo)
                        {
                            //Let us go for the inner exception,
                            ex2 = ex2.InnerException;
                            count++;
                        }
                        else
                        {
                            //We don't need to go for the inner exception
                            ex2 = null;
                        }
                    }

                    // The loop follows the first inner exception of an aggregate; the others are
                    // written after it, each with its own chain.
                    if (flattened != null)
                    {
                        foreach (Exception inner in flattened.InnerExceptions.Skip(1))
                        {
                            sbHistory.Append(ToStringException(null, inner, false));
                        }
                    }
                }

                // The end marker is written only with the header, so the start and end markers
                // always appear as a pair.
                if (writeHeader)
                {
                    sbHistory.AppendLine(lineEnd);
                }
            }
            catch (Exception ex3)
            {
                // Any failure while formatting is appended to the partial text instead of being
                // thrown, so this method does not raise from inside an error handler.
                sbHistory.AppendFormat("Error convert exception to text: {0}", ex3.Message);
            }

            return sbHistory;

        } 
    }

    /// <summary>
    /// Class with event data provides progress event status
    /// </summary>
    public class TaskProgressChangedEventArgs : System.ComponentModel.ProgressChangedEventArgs
    {
        /// <summary>
        /// Constructor for management progress event 
        /// </summary>
        public TaskProgressChangedEventArgs(int percentage, DateTime timeExecution)
            : this(percentage, 1, string.Empty, timeExecution, null)
        {}

        /// <summary>
        /// Constructor for management progress event 
        /// </summary>
        public TaskProgressChangedEventArgs(int percentage, int itemId, string name, DateTime timeExecution, object userState = null)
            : base(percentage, userState)
        {
            ItemId = itemId;
            Name = name;
            TimeExecution = timeExecution;
        }



        ///<summary>
        /// Id item
        ///</summary>
        public int ItemId { get; private set; }

        ///<summary>
        /// Name item
        ///</summary>
        public String Name { get; private set; }


        ///<summary>
        /// Time start the task item
        ///</summary>
        public DateTime TimeExecution { get; private set; }
    }


    /// <summary>
    /// Class with event data provide progress event status
    /// </summary>
    public class TaskProgressChangedEventArgs<T> : TaskProgressChangedEventArgs
    {
        /// <summary>
        /// Constructor for management progress event 
        /// </summary>
        public TaskProgressChangedEventArgs(int percentage, DateTime timeExecution)
            : base(percentage, 1, string.Empty, timeExecution, null)
        {}

        /// <summary>
        /// Constructor for management progress event 
        /// </summary>
        public TaskProgressChangedEventArgs(int percentage, int itemId, string name, DateTime timeExecution, T userState = default(T))
            : base(percentage, itemId, name, timeExecution, userState)
        {
            // This hides the base UserState, which holds the same object as an untyped object, and
            // exposes it as T.
            this.userState = userState;
        }

        /// <summary>
        /// Property from progress info
        /// </summary>
        public T userState { get; private set; }

    }

    /// <summary>
    /// Class with event data provide task terminated event
    /// </summary>
    public class TaskCompletedEventArgs : System.EventArgs
    {

        /// <summary>
        /// Constructor for management task complete
        /// </summary>
        public TaskCompletedEventArgs(Exception error, Boolean cancelled, Boolean sucess, DateTime dateStart, DateTime? dateEnd)
        {
            Error = error;
            Cancelled = cancelled;
            Sucess = sucess;
            DateStart = dateStart;
            DateEnd = dateEnd;
        }

        /// <summary>
        /// Gets a value indicating whether the asynchronous operation was canceled.
        /// </summary>
        public Boolean Cancelled { get; private set; }

        /// <summary>
        /// Time end the task
        /// </summary>
        public DateTime? DateEnd { get; private set; }

        ///<summary>
        /// Time start the task
        ///</summary>
        public DateTime DateStart { get; private set; }

        /// <summary>
        /// Gets a value indicating which error occurred during an asynchronous operation.
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the task executes successfully.
        /// </summary>
        public Boolean Sucess { get; private set; }



        /// <summary>
        /// Convert this class to AsyncCompletedEventArgs
        /// </summary>
        public static implicit operator AsyncCompletedEventArgs(TaskCompletedEventArgs e)
        {
            // The base args carry no result, so the converted AsyncCompletedEventArgs has a null
            // UserState; the Sucess and date fields are dropped.
            return new AsyncCompletedEventArgs(e.Error, e.Cancelled, null);
        }

    }


    /// <summary>
    /// Class with event data provide task terminated event
    /// </summary>
    public class TaskCompletedEventArgs<TResult> : TaskCompletedEventArgs
    {

        /// <summary>
        /// Constructor for management task complete
        /// </summary>
        public TaskCompletedEventArgs(Exception error, Boolean cancelled, Boolean sucess, DateTime dateStart, DateTime? dateEnd, TResult result) 
            : base(error, cancelled, sucess, dateStart, dateEnd) {
                Result = result;
        }

        /// <summary>
        /// Value process return
        /// </summary>

        public TResult Result { get; private set; }



        /// <summary>
        /// Convert this class to AsyncCompletedEventArgs
        /// </summary>
        public static implicit operator AsyncCompletedEventArgs(TaskCompletedEventArgs<TResult> e)
        {
            // The result is passed as UserState of AsyncCompletedEventArgs, because that type has
            // no result property of its own.
            return new AsyncCompletedEventArgs(e.Error, e.Cancelled, e.Result);
        }

    }


    /// <summary>
    /// Class with event data provides auotomatic set of progress values  
    /// </summary>
    public class TaskProgressConfigEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor for evente progress config
        /// </summary>
        public TaskProgressConfigEventArgs(int itemMax)
        {
            // The value is stored as given, with no range check; a consumer such as
            // DataTaskProgressViewModel.ItemMax accepts zero.
            ItemMax = itemMax;
        }

        /// <summary>
        /// Value with process maximum values
        /// </summary>

        public int ItemMax { get; private set; }


    }
}
