/*
 * Lets two processes tell each other that the shared database has changed, using a pair of
 * machine-wide named auto-reset events built from a configured GUID. Each instance owns the event
 * for its own app type and opens the other side's event. A background worker blocks on the own
 * event; when it fires, the database is reloaded, DBSyncd is raised and the wait starts again.
 * Signal sets the other side's event, and Close sets the cancel flag and releases both handles.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace SelvoTix
{
    /*
     * The DBSync class will allow the sending and receiving of DB sync signals through named event handles.
     * Each process waits on its own event handle and signals the other process's event handle.
     */

    public class DBSync
    {
        /// <summary>
        /// The Global prefix puts the event in the machine-wide namespace, so processes in
        /// different sessions see the same object; the trailing 0 and 1 tell the two sides apart.
        /// </summary>
        public static string olkEvName = "Global\\" + Properties.Settings.Default.Guid + "0";
        public static string trayEvName = "Global\\" + Properties.Settings.Default.Guid + "1";
        private readonly object padlock = new object();

        public event DBSyncHandler DBSyncd;
        private EldeniaModule appType;
        public EventWaitHandle myHandle;
        private EventWaitHandle sigHandle;
        private BackgroundWorker bkWorker;
        private bool canceled;

        /// <summary>
        /// Name of the peer's event, the opposite of MyName for either app type, so two instances
        /// with different app types form a crossed send/receive pair.
        /// </summary>
        private string SigName
        {
            get
            {
                if (appType == EldeniaModule.Outlook)
                    return trayEvName;
                else
                    return olkEvName;
            }
        }

        private string MyName
        {
            get
            {
                if (appType == EldeniaModule.Outlook)
                    return olkEvName;
                else
                    return trayEvName;
            }
        }

        public bool SigHandleExists
        {
            get
            {
                if (sigHandle != null)
                {
                    SafeWaitHandle handle = sigHandle.SafeWaitHandle;
                }
                
                return (sigHandle != null);
            }
        }

        /// <summary>
        /// The own handle must exist before the worker starts waiting on it. The peer handle may
        /// still be null here if the other process has not yet created its event; Signal then opens
        /// it lazily.
        /// </summary>
        public DBSync(EldeniaModule appType)
        {
            this.appType = appType;

            CreateMyHandle();
            CreateSigHandle();
            
            bkWorker = new BackgroundWorker();
            bkWorker.DoWork += WorkerWaitSync;
            bkWorker.RunWorkerCompleted += WorkerDoneSync;
            bkWorker.RunWorkerAsync(null);
        }
        private void WorkerWaitSync(object sender, DoWorkEventArgs e)
        {
            // Blocks a thread-pool thread until the peer sets this event; because the event is
            // auto-reset, one Set releases one wait and re-arms the event.
            myHandle.WaitOne();
            if (canceled)
            {
                e.Cancel = true;
                return;
            }
            e.Result = new object();
        }
        private void WorkerDoneSync(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.Default.Error("Exception in WorkerWaitSync: " + e.Error.Message);
                return;
            }
            // Runs on the context that started the worker; after reloading and notifying, it
            // restarts the worker so the loop keeps listening until Close sets canceled.
            if (!canceled)
            {
                TravelEngine.DB.Load();
                if (DBSyncd != null)
                    DBSyncd(this);
                bkWorker.RunWorkerAsync(null);
            }
        }
        private void CreateMyHandle()
        {
            try
            {
                // Creates the event unsignalled, or opens it if one already exists under this
                // name; if this throws, the fallback tries to open it, and if that also fails
                // myHandle stays null.
                myHandle = new EventWaitHandle(false, EventResetMode.AutoReset, MyName);
            }
            catch (Exception ex)
            {
                try
                {
                    myHandle = EventWaitHandle.OpenExisting(MyName);
                } catch(Exception exx)
                {
                    Logger.Default.Error("Exception in CreateMyHandle: " + exx.Message);
                    return;
                }
            }
        }
        private void CreateSigHandle()
        {

            try
            {
                // A missing peer event leaves sigHandle null without logging; Signal retries the
                // open on each call.
                sigHandle = EventWaitHandle.OpenExisting(SigName);
            } 
            catch (Exception ex)
            {
                return;
            }
        }
        public void Signal()
        {
            if (sigHandle == null)
                CreateSigHandle();
            if (sigHandle != null)
            {
                try
                {
                    sigHandle.Set();
                } catch (Exception ex)
                {
                    Logger.Default.Error("Exception in Signal: " + ex.Message);
                    MessageBox.Show(ex.ToString());
                }

            }
        }
        public bool IsSignalled()
        {
            if (myHandle == null)
                return false;
            try
            {
                // Zero-timeout poll; on an auto-reset event a true result also resets it.
                return myHandle.WaitOne(TimeSpan.Zero, false);
            } catch (Exception ex)
            {
                Logger.Default.Error("Exception in IsSignalled: " + ex.Message);
            }
            return false;
        }
        public void Close()
        {
            canceled = true;
            if (sigHandle != null)
            {
                sigHandle.Close();
                sigHandle = null;
            }
            if (myHandle != null)
            {
                myHandle.Close();
                myHandle = null;
            }
        }

        public void TestSignalMe()
        {
            if (myHandle != null)
                myHandle.Set();
        }
    }
}
