/*
 * A console host that loads SetupCustomAction.dll from the given folder and finds its installer
 * class. It then runs the install or uninstall steps on the UI thread while a small window shows
 * the product name. Install runs Install, saves the state file and then runs Commit with that
 * state read back. Uninstall reads the same state file and deletes it once uninstall succeeds. The
 * exit code is 0 for success, 1 for a failed step and 2 for bad arguments.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SetupHost
{
    /// <summary>
    /// SetupHost install &lt;folder&gt; [/olk=1] [/pia=...] | SetupHost uninstall &lt;folder&gt;
    /// The folder holds what setup copied: SetupCustomAction.dll and the program files. As Windows
    /// Installer does, it shows the product's setup window ("Velmerex 1.0.0") while the custom
    /// action runs: Install, the state saved, Commit with the saved state; or Uninstall with it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // At least an action and a folder are needed; anything after them is passed on as
            // installer context arguments.
            if (args.Length < 2 || (args[0] != "install" && args[0] != "uninstall"))
            {
                Console.Error.WriteLine("usage: SetupHost install <folder> [/olk=1] [/pia=...] | SetupHost uninstall <folder>");
                return 2;
            }

            string assemblyPath = Path.Combine(Path.GetFullPath(args[1]), "SetupCustomAction.dll");
            string statePath = Path.ChangeExtension(assemblyPath, ".InstallState");
            Assembly assembly = Assembly.LoadFrom(assemblyPath);
            // The first type that is an Installer and carries RunInstaller(true) is used. First
            // throws if none exists, and CreateInstance needs a public parameterless constructor.
            Type type = assembly.GetTypes().First(t => typeof(Installer).IsAssignableFrom(t)
                && t.GetCustomAttributes(typeof(RunInstallerAttribute), false).Cast<RunInstallerAttribute>().Any(a => a.RunInstaller));
            Installer installer = (Installer)Activator.CreateInstance(type);
            installer.Context = WindowsInstaller.Context(args.Skip(2).ToArray());

            FileVersionInfo product = FileVersionInfo.GetVersionInfo(assemblyPath);
            Form window = new Form();
            window.Text = product.ProductName + " " + string.Join(".", product.ProductVersion.Split('.').Take(3));
            window.ClientSize = new Size(420, 90);
            window.StartPosition = FormStartPosition.CenterScreen;
            Label status = new Label();
            status.Dock = DockStyle.Fill;
            status.TextAlign = ContentAlignment.MiddleCenter;
            status.Text = "Please wait while Windows configures " + product.ProductName + ".";
            window.Controls.Add(status);

            int exitCode = 0;
            window.Shown += delegate
            {
                // The work runs in Shown, on the UI thread, and blocks painting, so the label is
                // drawn before it starts.
                window.Refresh();
                try
                {
                    if (args[0] == "install")
                    {
                        IDictionary state = new Hashtable();
                        WindowsInstaller.Install(installer, state);
                        WindowsInstaller.SaveState(statePath, state);
                        // Commit receives the state as read back from the file, the same form a
                        // later uninstall will load.
                        WindowsInstaller.Commit(installer, WindowsInstaller.LoadState(statePath));
                    }
                    else
                    {
                        WindowsInstaller.Uninstall(installer, WindowsInstaller.LoadState(statePath));
                        // The state file is removed only after Uninstall returns without throwing.
                        File.Delete(statePath);
                    }
                    Console.WriteLine(args[0] + " completed");
                }
                catch (Exception e)
                {
                    Console.WriteLine(args[0] + " failed: " + e.GetType().FullName + ": " + e.Message);
                    exitCode = 1;
                }
                // Closing the window ends Application.Run, so Main returns the exit code set
                // above.
                window.Close();
            };
            Application.Run(window);
            return exitCode;
        }
    }
}
