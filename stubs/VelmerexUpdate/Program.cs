// Stand-in for the setup program of a Velmerex software update, served by stubs/TravelServer from
// data/updates. The updater starts it in place of the update's installation and then ends the program;
// it writes one line naming the version it stands for, to the console and to a log beside itself, and ends.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace VelmerexUpdate {
	public static class Program {
		public static void Main() {
			string exe = Assembly.GetExecutingAssembly().Location;
			string line = "Velmerex update " + FileVersionInfo.GetVersionInfo(exe).ProductVersion + ": setup started";
			Console.WriteLine(line);
			File.AppendAllText(exe + ".log", line + Environment.NewLine);
		}
	}
}
