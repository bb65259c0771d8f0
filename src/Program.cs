/*
 * Starts the program by enabling visual styles and running MainForm on an STA thread until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace TickSample
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
