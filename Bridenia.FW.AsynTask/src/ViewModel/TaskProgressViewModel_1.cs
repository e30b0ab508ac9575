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
    /// <typeparam name="T"></typeparam>
    public class TaskProgressViewModel<T> : TaskProgressViewModel<T, T, T>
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
        /// Returns this instance typed as AbstractViewModel. Here the argument, result and progress
        /// types are all the single T. A task of this kind must accept, return and report the same
        /// type.
        /// </summary>
        public override AbstractViewModel GetThisSelf()
        {
            // Returning anything other than this would give callers of the base class a view model
            // different from the one bound to the control.
            return this;
        }
    }
}
