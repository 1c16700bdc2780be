/*
 * Starts the Windows Forms application and runs the GizmoProvision form on the main thread until
 * that form closes.
 */
using System;
using System.Windows.Forms;

namespace GizmoProvision
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new GizmoProvision());
        }
    }

    /// <summary>
    /// Has no members, and its constructor does nothing.
    /// </summary>
    class ProvData
    {
        public ProvData()
        {
            }
    }
}
