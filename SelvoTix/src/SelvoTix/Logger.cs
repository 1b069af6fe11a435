using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////

	/// <summary>The log that every part of the program writes to.</summary>
	public static class Logger {
		public static readonly ILog Default = LogManager.GetLogger(typeof(Logger));

		/// <summary>
		/// Writes the log to the file (appending), unless the log is configured already. The path
		/// may be written with backslashes; the file's folder is created if needed.
		/// </summary>
		public static void Configure(string logFile) {
			ILoggerRepository repository = LogManager.GetRepository(typeof(Logger).Assembly);
			if (repository.Configured) {
				return;
			}
			PatternLayout layout = new PatternLayout("%date [%thread] %-5level %message%newline");
			layout.ActivateOptions();
			FileAppender appender = new FileAppender { File = logFile.Replace('\\', Path.DirectorySeparatorChar), AppendToFile = true, Layout = layout };
			appender.ActivateOptions();
			BasicConfigurator.Configure(repository, appender);
		}
	}
}
