using Bridenia.FW.MvvmTask;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Bridenia.FW.AsynTask.TaskRun
{
    /// <summary>
    /// 
    /// Tipos de metodos asincroni:<br/>
    /// 
    /// Task,, Task{bool}, Task{bool,bool}, que se ejecuta desde un objeto El objeto implementa la interfaz 
    /// <see cref="IHandleTaskRun" />, por lo que tiene la opcion de Cancelar la tarea.<br/>
    /// 
    /// Task{List{T}} El objeto implementa la interfaz <see cref="IHandleTaskProgressState" />, por lo que tiene la opcion de mostrar el estado del progreso del proceso.<br/>
    /// 
    /// </summary>
    /// <typeparam name="TArgument"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    /// <typeparam name="TProgress"></typeparam>
    public interface ITaskManagement<TArgument, TResult, TProgress>
    {
        /// <summary>
        /// Shared token source for the task. Cancel() and the running delegate must see the same
        /// instance, so replace it only before the task starts.
        /// </summary>
        CancellationTokenSource CancelToken { get; set; }
        /// <summary>
        /// Scheduler used to run the callbacks. A UI scheduler lets the Method* actions touch bound
        /// controls directly.
        /// </summary>
        TaskScheduler Scheduler { get; set; }
        /// <summary>
        /// When false, progress callbacks are expected not to be raised, so the
        /// Method*ReportProgress* actions can stay null.
        /// </summary>
        bool CanReportProgress { get; set; }

        /// <summary>
        /// Place Action{TaskCompletedEventArgs} in this variable to handle your own behavior when the asynchronous task is completed.
        /// </summary>
        Action<TaskCompletedEventArgs> MethodTaskExecutionCompleted { get; }

        /// <summary>
        /// Place Action{TaskCompletedEventArgs{TResult}} in this variable to handle your own behavior when the asynchronous task is completed.
        /// </summary>
        Action<TaskCompletedEventArgs<TResult>> MethodTaskExecutionCompletedResult { get; }

        /// <summary>
        /// Place Action{TaskProgressConfigEventArgs} in this variable to handle your own behavior when the asynchronous task is completed.
        /// </summary>
        Action<TaskProgressConfigEventArgs> MethodTaskProgressConfig { get; }

        /// <summary>
        /// Place Action{TaskProgressChangedEventArgs{Object}} in this variable to handle your own behavior when the asynchronous task is 
        /// on progress, at the begining of task execution.
        /// </summary>
        Action<TaskProgressChangedEventArgs<TProgress>> MethodTaskReportProgressStart { get; }

        /// <summary>
        /// Place Action{TaskProgressChangedEventArgs{Object}} in this variable to handle your own behavior when the asynchronous task is 
        /// on progress, at the end of task execution.
        /// </summary>
        Action<TaskProgressChangedEventArgs<TProgress>> MethodTaskReportProgressEnd { get; }

        /// <summary>
        /// Place Action{TaskCompletedEventArgs} in this variable to handle your own behavior when the asynchronous task is completed.
        /// </summary>
        Action<TaskCompletedEventArgs> MethodSubTaskExecutionCompleted { get; }

        /// <summary>
        /// Place Action{TaskCompletedEventArgs{Object}} in this variable to handle your own behavior when the asynchronous task is completed.
        /// </summary>
        Action<TaskCompletedEventArgs<object>> MethodSubTaskExecutionCompletedResult { get; }

        /// <summary>
        /// Place Action{TaskProgressConfigEventArgs} in this variable to handle your own behavior when the asynchronous task is completed.
        /// </summary>
        Action<TaskProgressConfigEventArgs> MethodSubTaskProgressConfig { get; }

        /// <summary>
        /// Place Action{TaskProgressChangedEventArgs{TProgress}} in this variable to handle your own behavior when the asynchronous task is 
        /// on progress, at the begining of task execution.
        /// </summary>
        Action<TaskProgressChangedEventArgs<object>> MethodSubTaskReportProgressStart { get; }

        /// <summary>
        /// Place Action{TaskProgressChangedEventArgs{TProgress}} in this variable to handle your own behavior when the asynchronous task is 
        /// on progress, at the end of task execution.
        /// </summary>
        Action<TaskProgressChangedEventArgs<object>> MethodSubTaskReportProgressEnd { get; }

        /// <summary>
        /// Indicates total number of items in the enumerated list to be processed
        /// </summary>
        int ItemMax { get; }

        /// <summary>
        /// Place Action in this variable to handle your own behavior when the asynchronous task is 
        /// on progress, at the begining of loop execution.
        /// </summary>
        Action<DateTime> MethodSubTaskExecutionStarted { get; }

        /// <summary>
        /// Obtiene o establece si la tarea esta en pausa.
        /// </summary>
        bool Pause { get; set; }

        /// <summary>
        /// Obtiene o establece si la tarea se ejecuta en paralelo.
        /// </summary>
        bool IsParallel { get; set; }

       
        /// <summary>
        /// Obtiene la tarea.
        /// </summary>
        /// <value>La tarea.</value>
        Task RunAsync();

        /// <summary>
        /// Obtiene la tarea.
        /// </summary>
        /// <value>La tarea.</value>
        Task<TResult> RunResultAsync();
      
        /// <summary>
        /// Obtiene la tarea.
        /// </summary>
        /// <value>La tarea.</value>
        Task RunAsync(TArgument parameter);

        /// <summary>
        /// Obtiene la tarea.
        /// </summary>
        /// <value>La tarea.</value>
        Task RunAsync(object parameter);

        /// <summary>
        /// Obtiene la tarea.
        /// </summary>
        /// <value>La tarea.</value>
        Task<TResult> RunResultAsync(TArgument parameter);        

        /// <summary>
        /// Obtiene la tarea.
        /// </summary>
        /// <value>La tarea.</value>
        Task<TResult> RunResultAsync(object parameter);

        /// <summary>
        /// Muestra el estado del progreso de la tarea.
        /// </summary>
        /// <param name="itemMax">Total number of items in the enumerated list to be processed</param>
        void RunProgressConfig(int itemMax);

        /// <summary>
        /// Método RunProgressReportStart al iniciar la tarea.
        /// </summary>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportStart(int itemId, string name = null, TProgress userState = default(TProgress));

        /// <summary>
        /// Método RunProgressReportStart al iniciar la tarea.
        /// </summary>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportStart(int itemId, string name = null, object userState = null);

        /// <summary>
        /// Método RunProgressReportStart al iniciar la tarea.
        /// </summary>
        /// <param name="percentage">Percentage of completion of current task</param>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportStart(int percentage, int itemId, string name, TProgress userState);

        /// <summary>
        /// Método RunProgressReportStart al iniciar la tarea.
        /// </summary>
        /// <param name="percentage">Percentage of completion of current task</param>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportStart(int percentage, int itemId, string name, object userState);

        /// <summary>
        /// Metodo RunProgressReportEnd al finalizar una tarea.
        /// </summary>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportEnd(int itemId, string name = null, TProgress userState = default(TProgress));

        /// <summary>
        /// Metodo RunProgressReportEnd al finalizar una tarea.
        /// </summary>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportEnd(int itemId, string name = null, object userState = null);

        /// <summary>
        /// Metodo RunProgressReportEnd al finalizar una tarea.
        /// </summary>
        /// <param name="percentage">Percentage of completion of current task</param>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportEnd(int percentage, int itemId, string name, TProgress userState = default(TProgress));

        /// <summary>
        /// Metodo RunProgressReportEnd al finalizar una tarea.
        /// </summary>
        /// <param name="percentage">Percentage of completion of current task</param>
        /// <param name="userState">User-supplied value</param>
        /// <param name="itemId">The Id number of the item</param>
        void RunProgressReportEnd(int percentage, int itemId, string name, object userState = null);

        /// <summary>
        /// Cancela la tarea.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Obtiene el estado de la tarea.(de la hebra en ejecución)
        /// </summary>
        /// <value>El status.</value>
        TaskStatus Status
        {
            // Mirrors the TaskStatus of the underlying Task, so it is tied to the thread that is
            // running.
            get;
        }

        /// <summary>
        /// True while a Run*Async call is in progress. Starting another run on the same instance
        /// while busy would share CancelToken and dates between runs.
        /// </summary>
        bool IsBusy { get; }
        /// <summary>
        /// Tells which Run*Async overload and which DoTask* delegate apply. The values are
        /// TaskWithouParameter = 0, TaskWithParameter, TaskResultWithouParameter and
        /// TaskResultWithParameter.
        /// </summary>
        TaskMethodType TaskType { get;  }

        /// <summary>
        /// Obtiene la fecha de Inicio de la tarea.
        /// </summary>
        /// <value>La fecha.</value>
        DateTime DateStart
        {
            // Set when the task starts. Before the first run it holds DateTime's default value.
            get;
        }

        /// <summary>
        /// Obtiene la fecha de Término de la tarea.
        /// </summary>
        /// <value>La fecha.</value>
        DateTime? DateEnd
        {
            // Null while the task has not finished, so a running task can be told apart from a
            // completed one.
            get;
        }
        /// <summary>
        /// Start and end times for each item, keyed by the itemId passed to RunProgressReportStart
        /// and RunProgressReportEnd. Reusing an itemId overwrites that item's range.
        /// </summary>
        Dictionary<int, TaskDateRange> DateRangeItem { get; }

        /// <summary>
        /// When true, this instance is run through the parent's RunAsync and reports through the
        /// parent's MethodSubTask* callbacks. Its own settings become read-only.
        /// </summary>
        bool IsSubTask { get; }

        /// <summary>
        /// Ocurre cuando la propiedad TaskManagement.<see cref="ITaskManagement"/> pasa a ser 
        /// una subtarea y por lo tanto pasa a ser de solo lectura.<br/>
        /// TaskManagement.<see cref="ITaskManagement"/> dejara de funcionar, pasando a ser
        /// llamado por el método RunAsync desde la tarea padre..
        /// </summary>
        event EventHandler<EventArgs> SubTaskChanged;
        /// <summary>
        /// Switching a task to a sub-task is what raises SubTaskChanged. After that, its own run
        /// entry points are driven by the parent task.
        /// </summary>
        void SetIsSubTask(bool isSubTask);
        /// <summary>
        /// Installs the top-level callbacks in one call, so they can be set although their
        /// properties are get-only. Any of them may be null when that event is not handled.
        /// </summary>
        void SetMethodsCallback(
            Action<TaskCompletedEventArgs> methodCompleted,
            Action<TaskCompletedEventArgs<TResult>> methodCompletedResult,
            Action<TaskProgressConfigEventArgs> methodProgressConfig,
            Action<TaskProgressChangedEventArgs<TProgress>> methodReportProgressStart,
            Action<TaskProgressChangedEventArgs<TProgress>> methodReportProgressEnd);

        /// <summary>
        /// Installs the callbacks a parent uses to observe a nested task. Results and progress are
        /// typed as object because the parent does not know the sub-task's generic types.
        /// </summary>
        void SetSubTaskMethodsCallback(          
            Action<DateTime> methodStarted,
            Action<TaskCompletedEventArgs> methodCompleted,
            Action<TaskCompletedEventArgs<object>> methodCompletedResult,
            Action<TaskProgressConfigEventArgs> methodProgressConfig,
            Action<TaskProgressChangedEventArgs<object>> methodReportProgressStart,
            Action<TaskProgressChangedEventArgs<object>> methodReportProgressEnd);

        /// <summary>
        /// Body for TaskWithParameter. It receives this management object so the body can report
        /// progress, check Pause and read CancelToken.
        /// </summary>
        Func<ITaskManagement<TArgument, TResult, TProgress>, TArgument, Task> DoTaskAsync { get; }

        /// <summary>
        /// Body for TaskWithouParameter. It receives this management object so the body can report
        /// progress and read CancelToken.
        /// </summary>
        Func<ITaskManagement<TArgument, TResult, TProgress>, Task> DoTaskWithouParameterAsync { get; }

        /// <summary>
        /// Body for TaskResultWithParameter. The TResult it produces is what RunResultAsync returns
        /// and MethodTaskExecutionCompletedResult receives.
        /// </summary>
        Func<ITaskManagement<TArgument, TResult, TProgress>, TArgument, Task<TResult>> DoTaskResultAsync { get; }

        /// <summary>
        /// Body for TaskResultWithouParameter. The TResult it produces is what RunResultAsync
        /// returns.
        /// </summary>
        Func<ITaskManagement<TArgument, TResult, TProgress>, Task<TResult>> DoTaskResultWithouParameterAsync { get; }

        /// <summary>
        /// Untyped access to the nested task. Use TSubArgumentType, TSubResultType and
        /// TSubProgressType to pick the matching generic GetSubTask call.
        /// </summary>
        object GetSubTask();

        /// <summary>
        /// Obtiene la subtarea con sus tipos de argumento, resultado y progreso.
        /// </summary>
        ITaskManagement<TSubArgument, TSubResult, TSubProgress> GetSubTask<TSubArgument, TSubResult, TSubProgress>();

        /// <summary>
        /// Links a nested task. Its generic types are recorded in the TSub*Type properties so they
        /// can be recovered through the untyped GetSubTask.
        /// </summary>
        void SetSubTask<TSubArgument, TSubResult, TSubProgress>(ITaskManagement<TSubArgument, TSubResult, TSubProgress> subTask);
        /// <summary>
        /// Generic argument types of the task passed to SetSubTask. They must match the type
        /// arguments given to GetSubTask&lt;...&gt;.
        /// </summary>
        Type TSubArgumentType { get; }
        Type TSubResultType { get; }
        Type TSubProgressType { get; }

        /// <summary>
        /// Intenta obtener el valor de una propiedad de la subtarea.
        /// </summary>
        /// <param name="propertyExpression">Expresion de la propiedad.</param>
        /// <param name="value">Valor obtenido.</param>
        /// <param name="index">Indice del item.</param>
        /// <param name="isDateStart">Indica si se obtiene la fecha de inicio.</param>
        bool TryGetPropertyValueSubTask(Expression<Func<ITaskManagement<TArgument, TResult, TProgress>, object>> propertyExpression, ref object value, int index = -1, bool isDateStart = true);

        /// <summary>
        /// Intenta establecer el valor de una propiedad de la subtarea.
        /// </summary>
        /// <param name="propertyExpression">Expresion de la propiedad.</param>
        /// <param name="value">Valor a establecer.</param>
        bool TrySetPropertyValueSubTask(Expression<Func<ITaskManagement<TArgument, TResult, TProgress>, object>> propertyExpression, object value);
        
    }
    /// <summary>
    /// Representa el tipo de metodo a ser ejecutado por asincroni.
    /// </summary>
    public enum TaskMethodType
    {
        /// <summary>
        /// Metodo Task.
        /// </summary>
        [Description("Método Task, sin parámetros de ejecución.")]
        TaskWithouParameter = 0,
        /// <summary>
        /// Metodo Task de un parametro.
        /// </summary>
        [Description("Método Task, con un parámetros de ejecución.")]
        TaskWithParameter,
        /// <summary>
        /// Metodo que retorna un valor.
        /// </summary>
        [Description("Método Task{T} que retorna un valor, sin parámetros de ejecución.")]
        TaskResultWithouParameter,
        /// <summary>
        /// Metodo que retorna un valor.
        /// </summary>
        [Description("Método Task{T} que retorna un valor, con un parámetros de ejecución.")]
        TaskResultWithParameter
    }
}
