using Bridenia.FW.MvvmTask.ViewModel;
using System.Threading.Tasks;

namespace Bridenia.FW.AsynTask.ViewModel
{
    /// <summary>
    /// Implementacion de interface IHandleTaskProgressState:maneja el progreso de una tarea 
    /// de tipo Task{TaskProgress},los valores del progreso son mostradas en 
    /// controles del <see cref="TaskProgressControl"/> <br/>
    /// <br/>
    /// TArgument: Tipo de parametro de entreda.<br/>
    /// TResult  : Tipo de valor de respuesta de la tarea,cuando su TaskType sea TaskWithResult.<br/>
    /// TProgress: Tipo de valor de respuesta de la tarea durante su ejecucion. 
    /// </summary>
    public class TaskProgressViewModel<TArgument, TResult> : TaskProgressViewModel<TArgument, TResult, string>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TaskProgressViewModel() : base()
        {
        }

        /// <summary>
        /// Constructor.<br/>
        /// TaskName: Nombre de la tarea,se concatena en el mensaje del TaskProgressControl.
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="isCancelPossible"></param>
        /// <param name="canShowMessage"></param>
        public TaskProgressViewModel(string taskName,
                                     bool isCancelPossible = true,
                                     bool canShowMessage = true) : base(taskName, isCancelPossible, canShowMessage)
        {
        }

        /// <summary>
        /// Returns this instance typed as AbstractViewModel. Derived classes rely on the override
        /// to hand the concrete view model to base-class code. This variant fixes the progress type
        /// to string, so every progress report carries a string user state.
        /// </summary>
        public override AbstractViewModel GetThisSelf()
        {
            // Returning anything other than this would give callers of the base class a view model
            // different from the one bound to the control.
            return this;
        }
    }
}
