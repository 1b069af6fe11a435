using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace SetupCustomAction
{
    /// <summary>
    /// Lists the running programs that must close before setup can go on. "Close Programs" ends
    /// them, "Retry" checks again after the user closed them, "Cancel" quits setup.
    /// </summary>
    public partial class FormKillProcs : Form
    {
        Process[] procs;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="procs">Running programs</param>
        /// <param name="allowKill">Offers to close the programs from here</param>
        public FormKillProcs(Process[] procs, bool allowKill)
        {
            InitializeComponent();
            this.procs = procs;
            btnKill.Visible = allowKill;
            foreach (Process p in procs)
                listProcs.Items.Add(p.ProcessName + " (" + p.Id + ")");
        }

        /// <summary>
        /// Ends the listed programs. A program that has already exited or cannot be ended is left
        /// to the caller's next check.
        /// </summary>
        private void btnKill_Click(object sender, EventArgs e)
        {
            foreach (Process p in procs)
            {
                try
                {
                    p.Kill();
                    p.WaitForExit(5000);
                }
                catch (Exception) { }
            }
        }
    }
}
