using System;
using System.Windows.Forms;

namespace Bridenia.FW.AsynTask.WinTest
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any form is created, or controls keep the classic look.
            Application.EnableVisualStyles();
            // Only valid before the first window is made; false selects GDI text rendering.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
