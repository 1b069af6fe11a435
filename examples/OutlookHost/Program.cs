using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
	/// <summary>
	/// OutlookHost [calendar file]: Outlook with the add-in CalriRel.VelmerexOlkAddin. The calendar
	/// file (calendar.txt beside the program by default) has a line per appointment:
	/// "start | end | subject | location", a time written as days from today and the time of day,
	/// e.g. "+14 09:00". Closing the calendar window disconnects the add-in.
	/// </summary>
	public static class Program
	{
		public const string OutlookVersion = "12.0.0.6423";

		[STAThread]
		static int Main(string[] args)
		{
			string calendar = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "calendar.txt");
			Microsoft.Office.Interop.Outlook.Application outlook = new Microsoft.Office.Interop.Outlook.Application(OutlookVersion);
			foreach (string line in File.ReadAllLines(calendar))
			{
				string[] f = line.Split('|');
				if (f.Length == 4)
					AddAppointment(outlook, Time(f[0]), Time(f[1]), f[2].Trim(), f[3].Trim());
			}

			Host host = new Host(outlook);
			host.Connect();
			System.Windows.Forms.Application.Run(host.Explorer);
			host.Disconnect();
			return 0;
		}

		public static AppointmentItem AddAppointment(Microsoft.Office.Interop.Outlook.Application outlook, DateTime start, DateTime end, string subject, string location)
		{
			AppointmentItem item = (AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
			item.Start = start;
			item.End = end;
			item.Subject = subject;
			item.Location = location;
			item.Save();
			return item;
		}

		/// <summary>"+14 09:00": 9 o'clock, 14 days from today.</summary>
		static DateTime Time(string text)
		{
			string[] f = text.Trim().Split(' ');
			return DateTime.Today.AddDays(int.Parse(f[0], CultureInfo.InvariantCulture)) + TimeSpan.Parse(f[1], CultureInfo.InvariantCulture);
		}
	}
}
