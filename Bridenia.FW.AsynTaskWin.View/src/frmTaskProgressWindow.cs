using System;
using System.Windows.Forms;
using Bridenia.FW.AsynTaskWin.View;


namespace Bridenia.FW.AsynTaskWin.View
{
    /// <summary>
    /// Formulario que muestra la barra de progreso, después lo cerramos 
    /// </summary>
    public partial class frmTaskProgressWindow : Form
    {
        /// <summary>
        /// Created and docked to fill the form in InitializeComponent.
        /// </summary>
        private TaskProgressWindow tpWindow;

        /// <summary>
        /// Instanciamos la ventana y suscribimos el evento de cancelar
        /// </summary>
        public frmTaskProgressWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates tpWindow; subscribing earlier would
            // dereference null.
            tpWindow.CloseTask += tpWindow_CloseTask;
        }

        public TaskProgressWindow TaskProgressWindow
        {
            get
            {
                return tpWindow;
            }
        }

        /// <summary>
        /// Evento que cierra el formulario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tpWindow_CloseTask(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Control de fin de tarea
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmTaskProgressWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the close raised by CloseTask when the task finishes,
            // so OnCancel is also called after normal completion, not only when the user closes
            // the window.
            tpWindow.OnCancel();
            
        }
    }
}
