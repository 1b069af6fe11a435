/*
 * Windows Installer custom action that hooks the install, commit and uninstall phases of a setup
 * package. Before install it copies the olk and pia setup parameters into the saved state and
 * blocks until the VelmeMex and second named processes are gone. Install renames the main
 * executable and its config, and OnCommitted renames them back, asks which desktop shortcuts to
 * create, clears some per-user registry values and starts a first-run program. Uninstall marks the
 * state, reads a stored e-mail value, stops the processes, then opens a web page and removes the
 * shortcuts. Helper supplies the per-user registry and URL calls, and WindowWrapper lets forms be
 * owned by the installer window.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

#endregion

namespace SetupCustomAction
{
    /// <summary>
    /// RunInstaller(true) lets the installer utilities find and run this class as a custom action.
    /// </summary>
    [RunInstaller(true)]
    public class CustomAction : Installer
    {
        /// <summary>
        /// Each pair is a shortcut name and its icon file name; the name becomes the .lnk file name
        /// and the shortcut description, and the icon is resolved relative to Location.
        /// </summary>
        public const string TTC = "Velmerex Travel Center";
        public const string TTC_ico = "velmerex.ico";
        public const string TOB = "Velmerex OutBook";
        public const string TOB_ico = "twOutbook.ico";
        public const string TTP = "Velmerex Portfolio";
        public const string TTP_ico = "twPortfolio.ico";

        /// <summary>
        /// Set in OnBeforeUninstall and read in OnAfterUninstall; when it is null or empty the
        /// uninstall URL gets no query string.
        /// </summary>
        string email;
        
        /// <summary>
        /// Cached on first read, so later calls reuse the first computed directory.
        /// </summary>
        static string location;
        internal static string Location
        {
            get
            {
                if (location == null)
                {
                    location = Assembly.GetExecutingAssembly().Location;
                    // Cuts the file name off the assembly path, e.g.
                    // "C:\App\SetupCustomAction.dll" becomes "C:\App"; every file path built in
                    // this class starts from this directory.
                    location = location.Substring(0, location.LastIndexOf(Path.DirectorySeparatorChar));
                }

                return location;
            }
        }           // gets the current location

        internal static string Desktop
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); }
        }           // gets the desktop location
        internal static string StartMenu
        {
            // Per-user Programs folder plus a fixed subfolder; CreateShortcut creates it on demand
            // and OnAfterUninstall removes it.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\Velbelio Systems"; }
        }             // gets the start menu location

        static string version;
        internal static string Version
        {
            get
            {
                if (version == null)
                {
                    FileVersionInfo fi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                    version = fi.ProductVersion;
                    version = version.Substring(0, version.LastIndexOf('.'));
                }

                return version;
            }
        }           // version

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomAction()
        {
        }

        /// <summary>
        /// This methods setup the components for this class
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Install
        /// </summary>
        /// <param name="savedState"></param>
        public override void Install(System.Collections.IDictionary savedState)
        {
            // Renames the executable and its config after the base install; OnCommitted renames
            // them back, so the pair must stay in step. File.Move throws if a source is missing or
            // a target already exists, which fails the install.
            base.Install(savedState);
            File.Move(Location + "\\VelmeMex.exe", Location + "\\VelmeMexX.exe");
            File.Move(Location + "\\VelmeMex.exe.config", Location + "\\VelmeMexX.exe.config");
        }

        /// <summary>
        /// Commit
        /// </summary>
        /// <param name="savedState"></param>
        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);
        }

        /// <summary>
        /// Uninstall
        /// </summary>
        /// <param name="savedState"></param>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
        }

        /// <summary>
        /// Rollback
        /// </summary>
        /// <param name="savedState"></param>
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        /// <summary>
        /// Before install
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeInstall(System.Collections.IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
            // With no state dictionary there is nowhere to record parameters, so the process check
            // is skipped too.
            if (savedState == null)
                return;

            // Save parameters
            Action<string> release = delegate(string param)
            {
                // Reads a value passed to the custom action on its command line; only non-empty
                // values are stored, so OnCommitted sees "olk" only when it was supplied.
                string val = Context.Parameters[param];
                if (!string.IsNullOrEmpty(val))
                {
                    // Add throws on a key that is already present, so each parameter is recorded
                    // once per state dictionary.
                    savedState.Add(param, val);
                }
            };
            release("olk");
            release("pia");

            Process[] procs, plist1, plist2;
            // Re-queries the running processes after every dialog, so the loop ends only when none
            // are left or the user cancels.
            while (true)
            {
                // EXE
                plist1 = Process.GetProcessesByName("VelmeMex");
                plist2 = Process.GetProcessesByName("OUTLOOK");
                if ((plist1.Length <= 0) && (plist2.Length <= 0))
                    break;

                // kill?
                procs = new Process[plist1.Length + plist2.Length];
                int nn = 0;
                foreach (Process p in plist1)
                    procs[nn++] = p;
                foreach (Process p in plist2)
                    procs[nn++] = p;
                FormKillProcs frm = new FormKillProcs(procs, true);
                DialogResult result = frm.ShowDialog(GetIWin32Window());
                frm.Dispose();
                if (result == DialogResult.Cancel)
                    throw new InstallException("Exiting Installation!");
            }
        }

        /// <summary>
        /// After install
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnCommitted(System.Collections.IDictionary savedState)
        {
            base.OnCommitted(savedState);
            if (savedState == null)
                return;

            // The flag defaults stay true when the state carries the uninstall key, so the dialog
            // is skipped and every desktop shortcut is made, the add-in one still depending on
            // olk.
            bool uninstall = savedState.Contains("uninstall");
            bool olk = savedState.Contains("olk");
            WindowWrapper iwin32wnd = null;
            bool s_otb = true;
            bool s_ttc = true;
            bool s_ttp = true;
            if (!uninstall)
            {
                // original EXE
                File.Move(Location + "\\VelmeMexX.exe", Location + "\\VelmeMex.exe");
                File.Move(Location + "\\VelmeMexX.exe.config", Location + "\\VelmeMex.exe.config");

                // hide window
                iwin32wnd = GetIWin32Window();
                if (iwin32wnd != null)
                    Win32.ShowWindow(iwin32wnd.Handle, (int)Win32.SW.HIDE);

                // shortcut options
                // show shortcut form
                FrmShortCuts frm = new FrmShortCuts();
                // The add-in shortcut option is offered only when olk was passed, and the Travel
                // Center box starts checked only when it was not.
                frm.OutbookVisible = olk;
                frm.TravelCenter = !olk;
                frm.ShowDialog(GetIWin32Window());
                s_otb = frm.Outbook;
                s_ttc = frm.TravelCenter;
                s_ttp = frm.Portfolio;
            }

            // outbook shortcut
            if (olk && (s_otb != false))
                CreateShortcut(Desktop, TOB, "VelmerexOutBook.exe", TOB, TOB_ico);
            else
                DeleteShortcut(Desktop, TOB);

            // portfolio shortcut
            if (s_ttp)
                CreateShortcut(Desktop, TTP, "http://portfolio.velmerex.example", TTP, TTP_ico);
            else
                DeleteShortcut(Desktop, TTP);

            // Travel center shortcut
            if (s_ttc)
                CreateShortcut(Desktop, TTC, "VelmeMex.exe", TTC, TTC_ico);
            else
                DeleteShortcut(Desktop, TTC);

            // start menu entries
            if (olk)
                CreateShortcut(StartMenu, TOB, "VelmerexOutbook.exe", TOB, TOB_ico);
            CreateShortcut(StartMenu, TTP, "http://portfolio.velmerex.example", TTP, TTP_ico);
            CreateShortcut(StartMenu, TTC, "VelmeMex.exe", TTC, TTC_ico);

            // Everything after this is skipped on the uninstall path: window restore, registry
            // cleanup and program launch.
            if (uninstall)
                return;

            // show window
            if (iwin32wnd != null)
                Win32.ShowWindow(iwin32wnd.Handle, (int)Win32.SW.SHOW);

            // clear some keys
            try
            {
                RegistryKey rkey = Registry.CurrentUser.OpenSubKey(Helper.VelmerexKeyName + "\\Outlook", true);
                if (rkey != null)
                {
                    // DeleteValue with false ignores a missing value; failures to open or delete
                    // are swallowed so they cannot fail the commit.
                    rkey.DeleteValue("REG", false);
                    rkey.DeleteValue("OlkUpdateNotifShown", false);
                    rkey.Close();
                }
            }
            catch (Exception) { }
            try
            {
                RegistryKey rkey = Registry.CurrentUser.OpenSubKey(Helper.VelmerexKeyName + "\\TravelCenter", true);
                if (rkey != null)
                {
                    rkey.DeleteValue("REG", false);
                    rkey.Close();
                }
            }
            catch (Exception) { }


            // launch instructions
            try
            {
                // The started program inherits this working directory, so it resolves relative
                // files against the install folder.
                Directory.SetCurrentDirectory(Location);
                // Chooses the first-run program from the olk flag, passing /installer to either; a
                // failed start is ignored.
                if (olk)
                    Process.Start(Location + "\\VelmerexTutorial.exe", "/installer");
                else
                    Process.Start(Location + "\\VelmeMex.exe", "/installer");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Before uninstall
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            // Adds the marker checked by OnCommitted; Add throws if the key is already in this
            // dictionary.
            if (savedState == null)
                return;
            savedState.Add("uninstall", "true");

            // Read before uninstall proceeds so the value is at hand in OnAfterUninstall; null
            // when the key or value is missing.
            email = Helper.GetVelmerexRegValue("email") as string;

            // Ends running VelmeMex processes without asking first, waiting up to 5 seconds for
            // each; a process that already exited or cannot be killed is skipped.
            Process[] procs = Process.GetProcessesByName("VelmeMex");
            foreach(Process p in procs)
            {
                try
                {
                    p.Kill();
                    p.WaitForExit(5000);
                }
                catch (Exception) { }
            }

            // Same wait-or-cancel loop as in OnBeforeInstall; Cancel aborts the uninstall.
            Process[] plist1, plist2;
            while (true)
            {
                // EXE
                plist1 = Process.GetProcessesByName("VelmeMex");
                plist2 = Process.GetProcessesByName("OUTLOOK");
                if ((plist1.Length <= 0) && (plist2.Length <= 0))
                    break;

                // kill?
                FormKillProcs frm;
                procs = new Process[plist1.Length + plist2.Length];
                int nn = 0;
                foreach (Process p in plist1)
                    procs[nn++] = p;
                foreach (Process p in plist2)
                    procs[nn++] = p;
                frm = new FormKillProcs(procs, true);
                DialogResult result = frm.ShowDialog(GetIWin32Window());
                frm.Dispose();
                if (result == DialogResult.Cancel)
                    throw new InstallException("Exiting Installation!");
            }
        }

        /// <summary>
        /// After uninstall
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterUninstall(System.Collections.IDictionary savedState)
        {
            base.OnAfterUninstall(savedState);
            if (savedState == null)
                return;

            string url = "http://www.velmerex.example/unll";
            if (!string.IsNullOrEmpty(email))
                url += "?email=" + Uri.EscapeDataString(email);
            Helper.OpenUrl(url);

            // Removes every shortcut this class can create, whichever choices were made at install
            // time.
            DeleteShortcut(Desktop, TTC);
            DeleteShortcut(StartMenu, TTC);
            DeleteShortcut(Desktop, TTP);
            DeleteShortcut(StartMenu, TTP);
            DeleteShortcut(Desktop, TOB);
            DeleteShortcut(StartMenu, TOB);

            if (Directory.Exists(StartMenu))
            {
                try
                {
                    // The non-recursive delete fails on a non-empty folder, and that error is
                    // swallowed, so the folder stays while other entries remain.
                    Directory.Delete(StartMenu);
                }
                catch { }
            }
        }

        #region Registry

        /// <summary>
        /// Removes a fixed list of per-user add-in registration keys; DelRegKey ignores keys that
        /// are absent or cannot be removed.
        /// </summary>
        void SetupRegistry()
        {
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_60");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_61");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_62");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_63");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_64");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_65");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_66");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_67");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_68");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_69");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_70");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_71");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_72");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_73");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_74");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_75");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_76");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_77");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_78");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_79");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_0_80");

            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_0");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_2");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_4");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_5");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_6");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_7");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_8");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_9");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_1_11");
            
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_2_0");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_2_1");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_2_2");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_2_3");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_2_4");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_2_5");
            Helper.DelRegKey("Software\\Microsoft\\Office\\Outlook\\AddIns\\CalriRel.RsiOlkAddin_0_2_6");
        }

        #endregion

        #region Shortcuts

        void CreateShortcut(string folder, string name, string target, string description, string iconz)
        {
            string shortcut = Path.Combine(folder, name + ".lnk");
            string loc = Location;
            try
            {
                // The start-menu subfolder may not exist yet, so it is created before saving.
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                IWshRuntimeLibrary.IWshShortcut link = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcut);
                link.TargetPath = (target.StartsWith("http://")) ? target : (loc + "\\" + target);
                link.Description = description;
                link.IconLocation = loc + "\\" + iconz;
                link.WorkingDirectory = loc;
                link.Save();
            }
            catch { }
        }

        /// <summary>
        /// Deletes the named .lnk only if it exists; a failed delete is ignored.
        /// </summary>
        void DeleteShortcut(string folder, string name)
        {
            string shortcut = Path.Combine(folder, name + ".lnk");
            FileInfo file = new FileInfo(shortcut);
            if (file.Exists)
            {
                try
                {
                    file.Delete();
                }
                catch { }
            }
        }

        #endregion

        #region Misc

        /// <summary>
        /// Looks up the installer's top-level window by its dialog class and a title built from
        /// Version; returns null when it is not found or the lookup throws, and ShowDialog accepts
        /// a null owner.
        /// </summary>
        WindowWrapper GetIWin32Window()
        {
            try
            {
                string title = "Velmerex " + Version;
                IntPtr hwnd = Win32.FindWindow("MsiDialogCloseClass", title);
                if (hwnd != IntPtr.Zero)
                    return new WindowWrapper(hwnd);
            }
            catch { }

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Wraps a raw window handle as IWin32Window so dialogs and ShowWindow calls can target the
    /// installer window.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        #region IWin32Window Members

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        #endregion
    }

    /// <summary>
    /// Static helpers for per-user registry access and URL launching; every method swallows
    /// exceptions and returns a default instead.
    /// </summary>
    class Helper
    {
        static string velmerexKeyName;

        /// <summary>
        /// Opens a url
        /// </summary>
        /// <param name="url">Url</param>
        public static void OpenUrl(string url)
        {
            try
            {
                Process proc = Process.Start(url);
                // Waits up to 5 seconds for the started process to be ready for input; errors,
                // including a null process from Process.Start, are swallowed.
                proc.WaitForInputIdle(5000);
            }
            catch (System.ComponentModel.Win32Exception) { }
            catch (Exception) { }
        }

        /// <summary>
        /// Deletes a Registry key.
        /// </summary>
        /// <param name="subkey">Registry key</param>
        public static void DelRegKey(string subkey)
        {
            RegistryKey currentuser = Registry.CurrentUser;
            try
            {
                // DeleteSubKey throws when the key is missing or still has subkeys; both cases are
                // ignored here.
                currentuser.DeleteSubKey(subkey);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Tests if a registry key exists or not.
        /// </summary>
        /// <param name="subkey">Registry key</param>
        /// <returns>true or false</returns>
        public static bool RegKeyExists(string subkey)
        {
            bool exists = false;
            RegistryKey currentuser = Registry.CurrentUser;
            try
            {
                // Opened read-only and closed at once, so only existence is tested.
                RegistryKey key = currentuser.OpenSubKey(subkey);
                if (key != null)
                {
                    key.Close();
                    exists = true;
                }
            }
            catch (Exception) { }

            return exists;
        }

        internal static string VelmerexKeyName
        {
            get
            {
                if (velmerexKeyName == null)
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    AssemblyCompanyAttribute company = (AssemblyCompanyAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute));
                    AssemblyProductAttribute product = (AssemblyProductAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
                    // Built once from the assembly company and product attributes, e.g.
                    // "Software\Acme\Tool", and cached in velmerexKeyName.
                    velmerexKeyName = "Software\\" + company.Company + "\\" + product.Product;
                }

                return velmerexKeyName;
            }
        }		// HKCU\Software\<company>\<product>

        internal static RegistryKey VelmerexSubKey
        {
            get
            {
                // Opens a new read-only key on each call, returning null if it is absent; the
                // caller must close it.
                return Registry.CurrentUser.OpenSubKey(VelmerexKeyName);
            }
        }

        /// <summary>
        /// Gets the value of Velmerex CU registry key.
        /// </summary>
        /// <param name="key">Registry key</param>
        /// <returns>Value</returns>
        public static object GetVelmerexRegValue(string key)
        {
            // Returns null when the key or the value is missing or reading fails.
            object val = null;
            try
            {
                RegistryKey rkey = VelmerexSubKey;
                if (rkey != null)
                {
                    val = rkey.GetValue(key);
                    rkey.Close();
                }
            }
            catch { }

            return val;
        }
    }
}
