/*
 * Runs the installer's custom action as the setup host runs it, against the folder that holds the
 * action's assembly. Each test puts a shell script there under the program's name, which writes
 * its working directory and arguments to a file, and points the desktop at a temporary folder.
 * Dialogs are answered by timers through their own controls, and the test then checks files,
 * shortcuts, registry values and started processes. Dispose ends the programs a test started,
 * restores the environment, and removes every file, shortcut and registry value the tests or the
 * action created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SetupCustomAction;
using SetupHost;
using Xunit;

namespace Velmerex.Tests {
	/// <summary>
	/// The tests change process-wide environment variables and the working directory, and share
	/// files in the assembly folder, so this collection runs alone.
	/// </summary>
	[CollectionDefinition("SetupCustomAction", DisableParallelization = true)]
	public class SetupCustomActionCollection { }

	// The custom action run as examples/SetupHost runs it, on the folder of SetupCustomAction.dll (where the
	// test puts VelmeMex.exe, a script that notes how it was started, and its .config), with the desktop in a
	// temporary folder. Mono has no start-menu folder, so the code's own path is "\Velbelio Systems".
	[Collection("SetupCustomAction")]
	public class SetupCustomActionTests : IDisposable {
		const string Key = "Software\\Velbelio Systems\\Velmerex";
		readonly string location = Path.GetDirectoryName(typeof(CustomAction).Assembly.Location);
		/// <summary>
		/// A fresh folder for each test, so the file the script writes and the copied programs
		/// never clash between tests.
		/// </summary>
		readonly string temp = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid().ToString("N"));
		readonly string desktop;
		readonly string startMenu = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\Velbelio Systems";
		/// <summary>
		/// Kept so Dispose can restore the desktop folder and working directory the action or the
		/// test changed.
		/// </summary>
		readonly string oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
		readonly string oldDirectory = Environment.CurrentDirectory;
		readonly List<Process> programs = new List<Process>();

		public SetupCustomActionTests() {
			desktop = Directory.CreateDirectory(Path.Combine(temp, "Desktop")).FullName;
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
			// The script records "$PWD $*" in the started file, so a test can tell which directory
			// the program was started in and with which arguments.
			File.WriteAllText(Path.Combine(location, "VelmeMex.exe"), "#!/bin/sh\necho \"$PWD $*\" > '" + temp + "/started'\n");
			// chmod runs to completion first, so the script can be executed as soon as the
			// constructor returns.
			Process.Start("chmod", "+x '" + Path.Combine(location, "VelmeMex.exe") + "'").WaitForExit();
			File.WriteAllText(Path.Combine(location, "VelmeMex.exe.config"), "<configuration />");
		}

		public void Dispose() {
			foreach (Process p in programs)
				if (!p.HasExited) p.Kill();
			// Waits up to 5 s for both program names to vanish, so the next test does not find
			// them still running.
			Until(() => Process.GetProcessesByName("VelmeMex").Length + Process.GetProcessesByName("OUTLOOK").Length == 0);
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", oldDesktop);
			Environment.CurrentDirectory = oldDirectory;
			// The X-suffixed files are the copies an install leaves behind, and are deleted with
			// the originals.
			foreach (string file in new[] { "VelmeMex.exe", "VelmeMex.exe.config", "VelmeMexX.exe", "VelmeMexX.exe.config" })
				File.Delete(Path.Combine(location, file));
			foreach (string name in new[] { CustomAction.TOB, CustomAction.TTP, CustomAction.TTC })
				File.Delete(startMenu + "\\" + name + ".lnk");
			// The start-menu folder is removed only when empty, so entries that were there before
			// the tests stay.
			if (Directory.Exists(startMenu) && !Directory.EnumerateFileSystemEntries(startMenu).Any())
				Directory.Delete(startMenu);
			Directory.Delete(temp, true);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
				key.DeleteValue("email", false);
		}

		static CustomAction Action(params string[] parameters) {
			// Each argument is an installer switch such as "/olk=1"; with none the action runs as
			// an install without the add-in.
			return new CustomAction { Context = WindowsInstaller.Context(parameters) };
		}

		// A program of that name, running until the test ends it.
		Process Start(string name) {
			// A copy of sleep under the given name makes a process that lookups by that name will
			// find.
			File.Copy("/bin/sleep", Path.Combine(temp, name));
			Process program = Process.Start(Path.Combine(temp, name), "60");
			programs.Add(program);
			// Starting is asynchronous, so the test waits until the process can be found by name.
			Until(() => Process.GetProcessesByName(name).Length > 0);
			return program;
		}

		static void Until(Func<bool> done) {
			// Waits up to 100 × 50 ms (5 s) and does not fail; the callers assert on the outcome
			// themselves.
			for (int i = 0; i < 100 && !done(); i++)
				Thread.Sleep(50);
		}

		// Answers the dialog of that type through its own controls once it shows.
		static void Answer<T>(Action<T> answer) where T : Form {
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate {
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null)
					return;
				timer.Dispose();
				answer(form);
			};
			timer.Start();
		}

		static T Find<T>(Form form, string name) where T : Control {
			// The first match is taken; a name that is not found throws instead of returning null.
			return (T)form.Controls.Find(name, true)[0];
		}

		static object Value(string subKey, string name) {
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key + subKey))
				return key.GetValue(name);
		}

		string[] Shortcuts(string folder) {
			// Names without extension, sorted so the asserts do not depend on the order the files
			// are listed in.
			return Directory.GetFiles(folder).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void InstallWithOutlookMakesTheChosenShortcutsAndClearsTheRegistration() {
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key + "\\Outlook")) {
				key.SetValue("REG", "1");
				key.SetValue("OlkUpdateNotifShown", "True");
			}
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key + "\\TravelCenter"))
				key.SetValue("REG", "1");
			// A portfolio shortcut already on the desktop lets the test check that unchecking it
			// in the dialog removes it.
			File.WriteAllText(Path.Combine(desktop, CustomAction.TTP + ".lnk"), "");
			bool outbookShown = false;
			Answer<FrmShortCuts>(form => {
				outbookShown = Find<CheckBox>(form, "chkOutbook").Visible;
				Find<CheckBox>(form, "chkPortfolio").Checked = false;
				form.AcceptButton.PerformClick();
			});
			CustomAction action = Action("/olk=1", "/pia=1");
			Hashtable state = new Hashtable();

			WindowsInstaller.Install(action, state);
			Assert.True(File.Exists(Path.Combine(location, "VelmeMexX.exe.config")));
			// Between install and commit the program exists only under its X-suffixed name; commit
			// brings the original name back.
			Assert.False(File.Exists(Path.Combine(location, "VelmeMex.exe")));
			WindowsInstaller.Commit(action, state);

			Assert.True(File.Exists(Path.Combine(location, "VelmeMex.exe")));
			Assert.True(outbookShown);
			// Only the add-in shortcut stays on the desktop, while the start menu gets all three,
			// whatever the dialog's checkboxes say.
			Assert.Equal(new[] { CustomAction.TOB }, Shortcuts(desktop));
			Assert.Contains("TargetPath=" + location + "\\VelmerexOutBook.exe", File.ReadAllLines(Path.Combine(desktop, CustomAction.TOB + ".lnk")));
			Assert.Equal(new[] { CustomAction.TOB, CustomAction.TTP, CustomAction.TTC }, Shortcuts(startMenu));
			// Install clears the registration flags of both programs and the update-notice flag.
			Assert.Null(Value("\\Outlook", "REG"));
			Assert.Null(Value("\\Outlook", "OlkUpdateNotifShown"));
			Assert.Null(Value("\\TravelCenter", "REG"));
		}

		[Fact]
		public void InstallWithoutOutlookStartsTheTravelCenter() {
			bool outbookShown = true, travelCenter = false;
			Answer<FrmShortCuts>(form => {
				outbookShown = Find<CheckBox>(form, "chkOutbook").Visible;
				travelCenter = Find<CheckBox>(form, "chkTravelCenter").Checked;
				form.AcceptButton.PerformClick();
			});
			CustomAction action = Action();
			Hashtable state = new Hashtable();

			WindowsInstaller.Install(action, state);
			WindowsInstaller.Commit(action, state);

			// Without the add-in switch the add-in checkbox is hidden and the travel center is
			// checked by default.
			Assert.False(outbookShown);
			Assert.True(travelCenter);
			Assert.Equal(new[] { CustomAction.TTP, CustomAction.TTC }, Shortcuts(desktop));
			Assert.Equal(new[] { CustomAction.TTP, CustomAction.TTC }, Shortcuts(startMenu));
			// The commit starts the program asynchronously, so the test waits for the script's
			// file.
			Until(() => File.Exists(Path.Combine(temp, "started")));
			// The program was started in the assembly folder with the single argument
			// "/installer".
			Assert.Equal(location + " /installer", File.ReadAllText(Path.Combine(temp, "started")).Trim());
		}

		[Fact]
		public void InstallClosesTheRunningProgramsFromTheList() {
			Process program = Start("VelmeMex");
			string listed = null;
			Answer<FormKillProcs>(form => {
				listed = string.Join(", ", Find<ListBox>(form, "listProcs").Items.Cast<object>());
				Find<Button>(form, "btnKill").PerformClick();
			});

			WindowsInstaller.Install(Action(), new Hashtable());

			// Each running program is listed as its name followed by its process id in brackets;
			// Kill ends the listed process.
			Assert.Equal("VelmeMex (" + program.Id + ")", listed);
			Assert.True(program.WaitForExit(5000));
			Assert.True(File.Exists(Path.Combine(location, "VelmeMexX.exe")));
		}

		[Fact]
		public void CancelWhileOutlookRunsAbortsTheInstall() {
			Process outlook = Start("OUTLOOK");
			Answer<FormKillProcs>(form => form.CancelButton.PerformClick());

			// With the add-in switch, a running Outlook must be closed; Cancel aborts the install
			// with this exception.
			InstallException e = Assert.Throws<InstallException>(() => WindowsInstaller.Install(Action("/olk=1"), new Hashtable()));

			Assert.Equal("Exiting Installation!", e.Message);
			Assert.False(outlook.HasExited);
			// The abort happens before anything is moved, so the program keeps its name and
			// Outlook keeps running.
			Assert.True(File.Exists(Path.Combine(location, "VelmeMex.exe")));
		}

		[Fact]
		public void InstallFailsWithoutTheProgram() {
			File.Delete(Path.Combine(location, "VelmeMex.exe"));

			// Without the program the install throws the file-not-found error before any dialog is
			// shown.
			Assert.Throws<FileNotFoundException>(() => WindowsInstaller.Install(Action(), new Hashtable()));
		}

		[Fact]
		public void UninstallStopsTheProgramAndRemovesTheShortcuts() {
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
				key.SetValue("email", "pat.lee@mail.example");
			Process program = Start("VelmeMex");
			Directory.CreateDirectory(startMenu);
			foreach (string name in new[] { CustomAction.TOB, CustomAction.TTP, CustomAction.TTC }) {
				File.WriteAllText(Path.Combine(desktop, name + ".lnk"), "");
				File.WriteAllText(startMenu + "\\" + name + ".lnk", "");
			}

			// The saved state says the add-in was installed, which is how the uninstall runs here.
			WindowsInstaller.Uninstall(Action(), new Hashtable { { "olk", "true" } });

			Assert.True(program.WaitForExit(5000));
			Assert.Empty(Directory.GetFiles(desktop));
			// The start-menu folder goes once its shortcuts are gone, since nothing else was left
			// in it.
			Assert.False(Directory.Exists(startMenu));
		}
	}
}
