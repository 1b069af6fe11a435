/*
 * Holds the application's shared state and its self-update machinery. TravelEngine's static
 * constructor fixes the thread culture, picks the module and works out paths and the registry key
 * from assembly attributes. Init must then run before anything uses PstCtrl, DB, TC or BE.
 * AutoUpdater is a singleton that checks a web service for a newer version when started and then
 * every hour. It downloads the installer through a BITS job, or a WebClient if BITS fails, and
 * reports through events. Install launches the downloaded file and exits. The pending patch and
 * job id live in an XmlUpdateConfig file in the user data folder. The Xml classes describe that
 * saved patch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.Net;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

using ComponentFactory.Krypton.Toolkit;
using log4net;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	public static class TravelEngine {
		/// <summary>
		/// Filled by the static constructor and GetRegKey, and read throughout the application.
		/// </summary>
		public static string RSI_APP_PATH;
		public static string RSI_RESOURCE_PATH;
		public static string RSI_USER_DATA_PATH;
		public static string RSI_PRODUCT_NAME;
		public static string RSI_PRODUCT_VERSION;
		public static string RSI_REG_KEY;
		public static string RSI_ERR_CAPTION;

		public static string RSI_PORTFOLIO_URL {
			get { return SelvoTix.Properties.Settings.Default.PortfolioUrl; }
		}

		public static string RSI_FAQ_URL {
			get { return "http://www.travelhelp.example/faq"; }
        }

        /// <summary>
        /// Shared singletons created by Init in the order TC, DB, BE. They stay null if Init fails
        /// part way.
        /// </summary>
        public static PostCtrl PstCtrl;
		public static TravelDB DB;
		public static TravelBookingEngine BE;
        public static TravelCollections TC;
        public static EldeniaModule RsiMod;

		////////////////////////////////////////////////////////////////////////////

		static TravelEngine() {
			RSI_PRODUCT_NAME = RSI_PRODUCT_VERSION = RSI_REG_KEY = null;
			// Fixes the thread's culture so number and date text on this thread is formatted the
			// same way on every machine.
			Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-us");

            // Picks the module from the host application's product name prefix. Any other name
            // means the TravelCenter module.
            RsiMod = System.Windows.Forms.Application.ProductName.StartsWith("Velmerex") ? EldeniaModule.Outlook : EldeniaModule.TravelCenter;

			RSI_APP_PATH = Assembly.GetExecutingAssembly().Location;
			// Cuts the file name off the assembly path, leaving its directory.
			RSI_APP_PATH = RSI_APP_PATH.Substring(0, RSI_APP_PATH.LastIndexOf(Path.DirectorySeparatorChar));
			RSI_RESOURCE_PATH = RSI_APP_PATH + "\\Resources";

			// Fills RSI_PRODUCT_NAME and RSI_PRODUCT_VERSION as well, which the caption and the
			// user data path below need.
			GetRegKey();
			RSI_ERR_CAPTION = RSI_PRODUCT_NAME;

            RSI_APP_PATH = RSI_APP_PATH.Substring(0, RSI_APP_PATH.LastIndexOf(Path.DirectorySeparatorChar));
            RSI_USER_DATA_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\";
            RSI_USER_DATA_PATH = RSI_USER_DATA_PATH + "Velbelio Systems\\" + RSI_PRODUCT_NAME + "\\";

            try {
                // Makes sure the per-module registry key exists. Failures are only logged so that
                // static construction never throws.
                RegistryKey key = Registry.CurrentUser.CreateSubKey(RSI_REG_KEY + "\\" + RsiMod.ToString());
                key.Close();
            } catch (Exception e) {
                Logger.Default.Error("Exception in TravelEngine (static): " + e.Message);
            }

			Application.EnableVisualStyles();
		}

		////////////////////////////////////////////////////////////////////////////

		public static bool Init() {
			// Created first so the control exists before any other setup.
			PstCtrl = new PostCtrl();
			PstCtrl.CreateControl();

            // Registered before the loads below so they can use the handler.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

			try {
                if (!Directory.Exists(RSI_USER_DATA_PATH))
                {
                    Directory.CreateDirectory(RSI_USER_DATA_PATH);
                }
                // The log file goes in the per-user data folder, which is therefore created first.
                Logger.Configure(RSI_USER_DATA_PATH + "log.txt");

                TC = new TravelCollections();
                TC.Load();

                DB = new TravelDB();
				DB.Load();

				BE = new TravelBookingEngine();
			} catch (Exception e) {
				SplashScreen.CloseSplashScreen();
                Logger.Default.Error("Exception in TravelEngine.Init: " + e.Message);
                MessageBox.Show(e.Message, RSI_ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

            Logger.Default.Info("TravelEngine Initd successfully");
			return true;
		}

		////////////////////////////////////////////////////////////////////////////
		
		public static bool Fini() {
			return true;
		}

		////////////////////////////////////////////////////////////////////////////

        static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // Returns null for unrelated names so the runtime's normal failure applies to them.
            Assembly myAssembly = null;

            string assemblyWithVersion = "SelvoTix";

            // Check to see if the load failed because it is looking for the assembly 
            // without the version info.
            if (args.Name.IndexOf(assemblyWithVersion) != -1)
                myAssembly = Assembly.Load(assemblyWithVersion);

            return myAssembly;
        }

		////////////////////////////////////////////////////////////////////////////

		public static void GetAssemblyInfo(out string companyName, out string productName, out string productVersion) {
			// Reads company and product from the assembly attributes, and the version from the
			// file's ProductVersion, whose format follows the build settings.
			Assembly asm = Assembly.GetExecutingAssembly();
			AssemblyCompanyAttribute cmpAttr = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyCompanyAttribute));
			companyName = cmpAttr.Company;

			AssemblyProductAttribute prdAttr = (AssemblyProductAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute));
			productName = prdAttr.Product;

			FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(asm.Location);
			productVersion = fileVersion.ProductVersion;
		}

		public static string GetRegKey() {
			// Computed once. The registry key is "Software\<company>\<product>", and the product
			// name and version are stored as side effects.
			if (RSI_REG_KEY == null) {
				string comp;
				GetAssemblyInfo(out comp, out RSI_PRODUCT_NAME, out RSI_PRODUCT_VERSION);
				RSI_REG_KEY = "Software\\" + comp + "\\" + RSI_PRODUCT_NAME;
			}
			return RSI_REG_KEY;
		}

		/// <summary>
		/// Falls back to GetRegKey, which fills the name as a side effect.
		/// </summary>
		public static string GetProductName() {
			if (RSI_PRODUCT_NAME == null) {
				GetRegKey();
			}
			return RSI_PRODUCT_NAME;
		}


		public static string GetProductVersion() {
			if (RSI_PRODUCT_VERSION == null) {
				GetRegKey();
			}
			return RSI_PRODUCT_VERSION;
		}

        public static bool IsFirstLaunch()
        {
            // A database with no traveler rows counts as a first launch. Needs DB loaded by Init.
            return (DB.Traveler.Count == 0);
        }

        public static bool IsModuleRunning(EldeniaModule type)
        {
            // Each module is detected by a named event it creates. OpenExisting throws when no
            // such event exists, so the log entry here is the normal path for a module that is not
            // running.
            string evName = (type == EldeniaModule.Outlook) ? DBSync.olkEvName : DBSync.trayEvName;
            bool isRunning = false;
            try
            {
                EventWaitHandle e = EventWaitHandle.OpenExisting(evName);
                e.Close();
                isRunning = true;
            }
            catch (Exception e)
            {
                Logger.Default.Error("Exception in TravelEngine.IsModuleRunning: " + e.Message);
            }

            return isRunning;
        }
	}

    ////////////////////////////////////////////////////////////////////////////
    
    public class RsiToolStripSystemRenderer : ToolStripSystemRenderer {
        /// <summary>
        /// Draws the border in the strip's background colour, so the system renderer's border line
        /// does not show.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e) {
            using (Pen p = new Pen(e.BackColor, 1)) {
                e.Graphics.DrawRectangle(p, e.AffectedBounds);
            }
        }
    }

    /// <summary>
    /// BITS callback object and update coordinator. Start must run before Cancel, Update, Install
    /// or the BITS callbacks, because they all use xmlCfg and baseDir.
    /// </summary>
    public class AutoUpdater : Bits.IBackgroundCopyCallback
    {
        /// <summary>
        /// Built when the class initializes, so the constructor reads the product version through
        /// TravelEngine at that time.
        /// </summary>
        private static AutoUpdater inst = new AutoUpdater();

        private string baseDir;
        /// <summary>
        /// Persistent update state: the stored patch and the id of the active download job, saved
        /// in AutoUpdate.xml.
        /// </summary>
        XmlUpdateConfig xmlCfg;

        private WebClient  webClient;

        public  string ProductVersion;
        private System.Windows.Forms.Timer  timer;
        [System.ComponentModel.DefaultValue(false)]
        public  bool   UpdatePending { get; set; }

        /// <summary>
        /// Built from TravelEngine fields when the singleton is constructed.
        /// </summary>
        public string UPDATE_ON_BOOK_NOTIF =
            TravelEngine.RSI_PRODUCT_NAME +
            " has detected that a new software update is available. You must update " +
            TravelEngine.RSI_PRODUCT_NAME +
            " before you can make a booking. \n\n" +
            "Click \"OK\" to shut down " + Application.ProductName + " and proceed with the installation, or click \"Cancel\" to install the updates at a later time.";

        public event AutoUpdateCompleteHandler OnAutoUpdateComplete;
        public event VersionCheckCompleteHandler OnVersionCheckComplete;

        public delegate void AutoUpdateCompleteHandler(bool success, string outcome);
        public delegate void VersionCheckCompleteHandler(XmlPatchInfo patchInfo);

        private AutoUpdater() {
            ProductVersion = TravelEngine.GetProductVersion();
            ProductVersion = ProductVersion.Remove(ProductVersion.LastIndexOf('.'));
            
            OnAutoUpdateComplete = null;
            timer = new System.Windows.Forms.Timer();
            timer.Enabled = false;
            timer.Tick += new EventHandler(AsyncPollTimerCallback);
        }

        public static AutoUpdater Instance() {
            return inst;
        }

        ////////////////////////////////////////////////////////////////////////

        public DateTime LastAlertTime {
			get {
                DateTime Time = DateTime.MinValue;
				try {
                    // CreateSubKey opens the key, or creates it when missing, so the first read
                    // finds no value and returns DateTime.MinValue.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TravelEngine.RSI_REG_KEY)) {
                        object oTime = key.GetValue("SwUpdateTime");
                        // The stored text is the DateTime's string form. A value that does not
                        // parse logs, shows a box and returns DateTime.MinValue.
                        Time = (oTime != null) ? DateTime.Parse(oTime.ToString()) : Time;
                    }
				} catch (Exception e) {
                    Logger.Default.Error("Exception in GetLastAlertTime: " + e.Message);
                    MessageBox.Show(e.Message);
                }
				return Time;
			}
			set {
				try {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TravelEngine.RSI_REG_KEY)) {
                        // SetValue stores the DateTime as text, which the getter parses back.
                        key.SetValue("SwUpdateTime", value);
                    }
				} catch (Exception e) {
                    Logger.Default.Error("Exception in SetLastAlertTime: " + e.Message);
				}
			}
		}

        ////////////////////////////////////////////////////////////////////////

        public void AsyncPollTimerReset()
        {
            // Restarting sets a fresh full interval before the next automatic check.
            timer.Interval = 3600000;  // 1 hour
            timer.Start();

        }

        private void AsyncPollTimerCallback(object sender, EventArgs e)
        {
            VersionCheckAsync();
        }

        public void VersionCheckAsync()
        {
            SoftwareUpgradeService.SoftwareUpgradeServiceImplService service = null;
            try
            {
                service = new SoftwareUpgradeService.SoftwareUpgradeServiceImplService();
            }
            catch (Exception e)
            {
                Logger.Default.Error("Exception in VersionCheckAsync: " + e.Message);
                return;
            }

            // Five-second limit on the service call.
            service.Timeout = 5000;

            SoftwareUpgradeService.getSoftwareUpdate request = new SelvoTix.SoftwareUpgradeService.getSoftwareUpdate();
            SoftwareUpgradeService.Version version = new SoftwareUpgradeService.Version();
            string[] tokens = ProductVersion.Split(new char[] { '.' });
            // Assumes at least three numeric parts. A bad version string throws here, outside the
            // try blocks.
            version.MajorVersion = int.Parse(tokens[0]); version.MajorVersionSpecified = true;
            version.MinorVersion = int.Parse(tokens[1]); version.MinorVersionSpecified = true;
            version.PatchVersion = int.Parse(tokens[2]); version.PatchVersionSpecified = true;

            request.name = "GalroRioAssistant";
            request.version = version;
            // The handler runs when the asynchronous call completes.
            service.getSoftwareUpdateCompleted += new SoftwareUpgradeService.getSoftwareUpdateCompletedEventHandler(VersionCheckAsyncDone);
            try
            {
                service.getSoftwareUpdateAsync(request);
            }
            catch (Exception e)
            {
                // When the call cannot even start, subscribers still get a completion with no
                // patch.
                if (OnVersionCheckComplete != null) {
                    OnVersionCheckComplete(null);
                }
                Logger.Default.Error("Exception in VersionCheckAsync: " + e.Message);
            }
        }

        private void VersionCheckAsyncDone(object sender, SoftwareUpgradeService.getSoftwareUpdateCompletedEventArgs e)
        {
            XmlPatchInfo patch = null;

            // A failed or cancelled call leaves patch null and does not alert the user.
            if (!e.Cancelled && e.Error == null)
            {
                try
                {
                    SoftwareUpgradeService.getSoftwareUpdateResponse res = e.Result;
                    SoftwareUpgradeService.Version version = res.@out.Version;
                    string strVersion =
                        (version != null) ?
                        string.Format("{0}.{1}.{2}", version.MajorVersion, version.MinorVersion, version.PatchVersion) :
                        null;
                    if (strVersion != null)
                    {
                        int idx;
                        string url = res.@out.UpdateUrl;
                        // Splits the update URL at its last '/'. For "a/b/setup.exe" the file is
                        // "setup.exe" and the base "a/b". A URL without '/' makes the base
                        // Substring throw, which the catch below turns into no patch.
                        idx =  url.LastIndexOf('/');
                        string filename = url.Substring(idx + 1);
                        // The name must be a single plain file name, with no "." or ".." and
                        // nothing that Path.GetFileName would strip, because it is later joined to
                        // the user data folder.
                        if (filename.Length == 0 || filename == "." || filename == ".." ||
                            filename != Path.GetFileName(filename))
                        {
                            throw new InvalidDataException("Unexpected update file name: " + filename);
                        }
                        string urlBase = url.Substring(0, idx);
                        string sev = res.@out.Severity;
                        patch = new XmlPatchInfo(filename, urlBase, strVersion, sev);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Exception in VersionCheckAsyncDone: " + ex.Message);
                    // don't alert the user about these errors
                }
            }

            // A subscriber takes over the decision. Only with no subscriber does a newer version
            // start downloading automatically.
            if (OnVersionCheckComplete != null)
            {
                OnVersionCheckComplete(patch);
            }
            else if (patch != null)
            {
                if (AutoUpdater.CompareProductVersions(patch.patchVersion, ProductVersion) > 0)
                {
                    AutoUpdater.Instance().Update(patch);
                }
            }
        }

        /// <summary>
        /// Compares dotted versions part by part and returns 1, -1 or 0. A part that is not a
        /// number counts as 0. "2.1.3" against "2.1" gives 1 because p1 has an extra part. p2's
        /// parts beyond p1's length are never looked at.
        /// </summary>
        public static int CompareProductVersions(string p1, string p2)
        {
            int res = 0;
            string[] tokens1 = p1.Split(".".ToCharArray());
            string[] tokens2 = p2.Split(".".ToCharArray());

            for (int i = 0; i < tokens1.Length; i++)
            {
                if (i + 1 > tokens2.Length)
                {
                    res = 1; 
                    break;
                }

                int i1, i2;
                int.TryParse(tokens1[i], out i1);
                int.TryParse(tokens2[i], out i2);
                if (i1 != i2)
                {
                    res = (i1 > i2) ? 1 : -1;
                    break;
                }
            }
            
            return res;
        }

        ////////////////////////////////////////////////////////////////////////

        public void Start() {
            // Loads the saved update state once. If it cannot be loaded, nothing else starts.
            if (xmlCfg == null) {
                baseDir = TravelEngine.RSI_USER_DATA_PATH;
                try {
                    xmlCfg = new XmlUpdateConfig(baseDir + "AutoUpdate.xml");
                } catch (Exception e) {
                    Logger.Default.Error("Exception in Start: " + e.Message);
                    MessageBox.Show(e.Message);
                    return;
                }
            }
            
            AsyncPollTimerReset();
			VersionCheckAsync();
        }
		
		public void Cancel() {
			Bits.IBackgroundCopyManager copyMgr = null;
			Bits.IBackgroundCopyJob     job     = null;

			// An empty id means no download is recorded, so there is nothing to cancel.
			Guid guidBits = xmlCfg.BitsJob;
			if (guidBits == Guid.Empty) {
				return;
			}
			
			try {
				copyMgr = new Bits.BackgroundCopyManager() as Bits.IBackgroundCopyManager;
                // A job that no longer exists makes GetJob throw. That, and any other failure, is
                // ignored, and the id is cleared either way.
                copyMgr.GetJob(ref guidBits, out job);
                job.Cancel();
            } catch (Exception) {
            } finally {
				// Releases the COM references here whatever happened above.
				if (job     != null) {Marshal.ReleaseComObject(job);}
				if (copyMgr != null) {Marshal.ReleaseComObject(copyMgr);}
			}
			xmlCfg.BitsJob = Guid.Empty;
		}

        public void Update(XmlPatchInfo patch) 
        {
            // Equals compares file name, version and severity but not the URL, so a patch
            // differing only in URL counts as the stored one.
            if (xmlCfg.Patch.Equals(patch)) {
                if (ProductVersion == xmlCfg.Patch.patchVersion) {
                    return;
				}
				
				// The service might make spurious reports of a new version being available.
				// Let's compare the download patch and the current product version.
				if (xmlCfg.BitsJob == Guid.Empty) {
					// We sometimes loose track of the BITS job. So let's test if the BITS
					// download succeeded by loading the file to see if it reports a valid version
					// number.
					try {
						FileVersionInfo finfo =
							FileVersionInfo.GetVersionInfo(baseDir + xmlCfg.Patch.patchFilename);
						string fver =
							finfo.ProductMajorPart.ToString() + "." +
							finfo.ProductMinorPart.ToString() + "." + 
							finfo.ProductBuildPart.ToString();
						
						// Yes, looks like we succeeded with the BITS download. So let's just move on.
						if (fver.Equals(xmlCfg.Patch.patchVersion)) {
							// A downloaded file whose version matches the patch version is treated
							// as finished without downloading again.
							JobTransferred(null);
							return;
						}
					} catch {
					}
				} else {
					// We may have an update transfer in progress, so let's check it out.
					Bits.IBackgroundCopyManager copyMgr = null;
					Bits.IBackgroundCopyJob     job     = null;
					Bits.BG_JOB_STATE           state   = 0;
					Guid                        guidBits = xmlCfg.BitsJob;
					try {
						copyMgr = new Bits.BackgroundCopyManager() as Bits.IBackgroundCopyManager;
						copyMgr.GetJob(ref guidBits, out job);
						job.GetState(out state);
						// Suspended or failed jobs are ended and forgotten, then the code falls
						// through to start a new download.
						switch (state) {
							case Bits.BG_JOB_STATE.BG_JOB_STATE_SUSPENDED:
							case Bits.BG_JOB_STATE.BG_JOB_STATE_ERROR:
							case Bits.BG_JOB_STATE.BG_JOB_STATE_TRANSIENT_ERROR:
								job.Complete();
								xmlCfg.BitsJob = Guid.Empty;
								break;
							case Bits.BG_JOB_STATE.BG_JOB_STATE_TRANSFERRED:
								JobTransferred(job);
								// JobTransferred completes and releases the job. Nulling it keeps
								// the finally block from releasing it again.
								job = null;
								return;
							default:
								// A job still queued or transferring is reattached to this object
								// for its notifications, and no new download starts.
								job.SetNotifyInterface(this);
								uint dwFlags = (uint)(
									Bits.BG_NOTIFY.BG_NOTIFY_JOB_TRANSFERRED |
									Bits.BG_NOTIFY.BG_NOTIFY_JOB_ERROR);
								job.SetNotifyFlags(dwFlags);
								return;
						}
					} catch (Exception ex) {
                        Logger.Default.Error("Exception in Start (1): " + ex.Message);
						// do nothing; go with the update.
					} finally {
						if (job     != null) {Marshal.ReleaseComObject(job);}
						if (copyMgr != null) {Marshal.ReleaseComObject(copyMgr);}
					}
				}
            }

			// A new or restarted patch cancels any recorded job, saves the patch, then starts the
			// download.
			Cancel();
			xmlCfg.Patch = patch;
            Update();
        }
		
		public void Update() {
			Bits.IBackgroundCopyManager copyMgr = null;
			Bits.IBackgroundCopyJob     job     = null;
			Guid                        guidJob = Guid.Empty;

            // Joins base and file name with exactly one '/'.
            string url = xmlCfg.Patch.patchUrl[xmlCfg.Patch.patchUrl.Length - 1] == '/' ? xmlCfg.Patch.patchUrl + xmlCfg.Patch.patchFilename : string.Format("{0}/{1}", xmlCfg.Patch.patchUrl, xmlCfg.Patch.patchFilename);
			try {
				copyMgr = new Bits.BackgroundCopyManager() as Bits.IBackgroundCopyManager;
				copyMgr.CreateJob(
					"GalroRio Assistant Update",
					Bits.BG_JOB_TYPE.BG_JOB_TYPE_DOWNLOAD,
					out guidJob,
					out job);
				job.SetDescription("Updating GalroRio Assistant at " + baseDir);
                job.AddFile(url, baseDir + xmlCfg.Patch.patchFilename);
				job.SetNotifyInterface(this);
				uint dwFlags = (uint)(
					Bits.BG_NOTIFY.BG_NOTIFY_JOB_TRANSFERRED |
					Bits.BG_NOTIFY.BG_NOTIFY_JOB_ERROR);
				job.SetNotifyFlags(dwFlags);
				job.SetPriority(Bits.BG_JOB_PRIORITY.BG_JOB_PRIORITY_FOREGROUND);
				// The job id is saved before Resume so a later Update call can find the job.
				xmlCfg.BitsJob = guidJob;
				job.Resume();
            } catch (Exception e) {
                Logger.Default.Error("Exception in BITS Update: " + e.Message);
                // BITS may not be supported, let's try a plain HTTP download
                try {
                    // A WebClient download still running from an earlier try is cancelled first.
                    if (webClient != null) {
                        webClient.CancelAsync();
                    }
                    webClient = new WebClient();
                    webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(CbkHttpDownloadFileComplete);
                    webClient.DownloadFileAsync(new Uri(url), baseDir + xmlCfg.Patch.patchFilename);
					// A non-empty id records that a plain HTTP download is running. The completion
					// handler clears it.
					xmlCfg.BitsJob = new Guid("00000000-0000-0000-0000-000000000001");
                } catch (Exception ex) {
                    Logger.Default.Error("Exception in Web Update: " + ex.Message);
                }
            } finally {
				if (job     != null) {Marshal.ReleaseComObject(job);}
				if (copyMgr != null) {Marshal.ReleaseComObject(copyMgr);}
			}
        }

        private void CbkHttpDownloadFileComplete(Object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // On cancellation or error the partial file is deleted and the state cleared. Only a
            // real error is reported to subscribers.
            if (e.Cancelled || e.Error != null)
            {
                // try and remove the file, but don't freak if we can't delete it
                try {File.Delete(baseDir + xmlCfg.Patch.patchFilename);} catch {}
                webClient = null;
				xmlCfg.BitsJob = Guid.Empty;
                if (e.Error != null && OnAutoUpdateComplete != null)
                    OnAutoUpdateComplete(false, "Software Update Error downloading Velmerex " + xmlCfg.Patch.patchVersion);
                return;
            }
            webClient = null;
			xmlCfg.BitsJob = Guid.Empty;
            JobTransferred(null);
        }

        public void Install (string message) {
            string appName = Application.ProductName;

            if (MessageBox.Show(message, TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK) {
                InternalInstall();
            }
        }

        public void Install() {
            string appName = Application.ProductName;
            string msg;

            msg =
                appName + " must shut down before installation begins. " +
                "Click \"OK\" to shut down the application and proceed with the installation, or click \"Cancel\" to install the updates at a later time.";
            
            if (MessageBox.Show(msg, TravelEngine.RSI_PRODUCT_NAME, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK) {
                InternalInstall();
            }
        }

        private void InternalInstall()
        {
            ProcessStartInfo info = new ProcessStartInfo();

            // Runs the downloaded file through the shell, then exits the application.
            info.FileName = baseDir + xmlCfg.Patch.patchFilename; // full path to install.exe
            info.RedirectStandardOutput = false;
            info.UseShellExecute = true;

            Process.Start(info);

			Application.Exit();
        }

        public void JobTransferred(Bits.IBackgroundCopyJob job)
        {
            // Marks an installer ready and restarts the hourly timer.
            UpdatePending = true;
            AsyncPollTimerReset();

            if (job != null) {
                // Complete makes BITS hand over the file under its destination name. The job is
                // then released.
                job.Complete();
                Marshal.ReleaseComObject(job);
            }

			xmlCfg.BitsJob = Guid.Empty;
			// Subscribers receive the installer's full path.
			if (OnAutoUpdateComplete != null)
                OnAutoUpdateComplete(true, baseDir + xmlCfg.Patch.patchFilename);
        }

        public void JobError(Bits.IBackgroundCopyJob job, Bits.IBackgroundCopyError error)
        {
			string msg = null;
			// Takes the error text from BITS, or a fixed message when none is given.
			error.GetErrorDescription(0x409, out msg);
			if (msg == null) {
				msg = "Unknown Error!";
			}
			
			if (job != null) {
				// Ends the failed job so no job id stays recorded.
				job.Complete();
				Marshal.ReleaseComObject(job);
			}
			xmlCfg.BitsJob = Guid.Empty;
            if (OnAutoUpdateComplete != null)
                OnAutoUpdateComplete(false, msg);
        }

        /// <summary>
        /// The notify flags set above ask only for transferred and error notices.
        /// </summary>
        public void JobModification(Bits.IBackgroundCopyJob job, uint dwReserved)
        {
        }
    }

    ////////////////////////////////////////////////////////////////////////
	
	[System.Xml.Serialization.XmlRoot("UpdateStatus", Namespace="", IsNullable=false)]
	public class XmlUpdateInfo {		
		/// <summary>
		/// XML shape of the saved update state: who started it, the patch and the job id as text.
		/// </summary>
		[System.Xml.Serialization.XmlElement("Originator")]
		public string originator;

		[System.Xml.Serialization.XmlElement("Patch")]
		public XmlPatchInfo patch;

		[System.Xml.Serialization.XmlElement("CurrentBITS")]
		public string bitsJob;

		public XmlUpdateInfo() {
			patch = new XmlPatchInfo();
		}
	}
	
	/// <summary>
	/// Describes one installer: file name, base URL, dotted version and severity text, serialized
	/// as XML elements.
	/// </summary>
	public class XmlPatchInfo {
        [System.Xml.Serialization.XmlElement("Name")]
        public string patchFilename;

		[System.Xml.Serialization.XmlElement("Url")]
        public string patchUrl;

		[System.Xml.Serialization.XmlElement("Version")]
        public string patchVersion;

		[System.Xml.Serialization.XmlElement("Critical")]
        public string patchSeverity;

		public XmlPatchInfo() {
		}

        public XmlPatchInfo(string filename, string url, string version, string severity) {
            patchFilename = filename;
            patchUrl = url;
            patchVersion = version;
            patchSeverity = severity;
        }

		/// <summary>
		/// A null or non-patch argument leaves rhs null. The failed member access is caught and
		/// logged, and the method returns false.
		/// </summary>
		public override bool Equals(object o) {
			try {
				XmlPatchInfo rhs = o as XmlPatchInfo;
				if (patchFilename == rhs.patchFilename &&
				    patchVersion == rhs.patchVersion   &&
				    patchSeverity == rhs.patchSeverity) {
					return true;
				}
			} catch (Exception e) {
                Logger.Default.Error("Exception in Equals: " + e.Message);
			}
			return false;
		}
		
		public override int GetHashCode() {
			// A constant hash keeps any two equal patches hashing alike, since Equals ignores the
			// URL.
			return 0;
		}
    }
}
