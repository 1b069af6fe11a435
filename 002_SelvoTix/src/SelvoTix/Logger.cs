using System;
using log4net;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////

	/// <summary>The log that every part of the program writes to.</summary>
	public static class Logger {
		public static readonly ILog Default = LogManager.GetLogger(typeof(Logger));
	}
}
