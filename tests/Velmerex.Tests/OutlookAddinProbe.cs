using System;
using Xunit;
using Xunit.Abstractions;
namespace Velmerex.Tests {
	public class OutlookAddinProbe {
		readonly ITestOutputHelper o;
		public OutlookAddinProbe(ITestOutputHelper o) { this.o = o; }
		[Fact]
		public void Probe() {
			o.WriteLine(typeof(Pinvoke.Win32).Assembly.Location + " | " + typeof(Pinvoke.Win32).Assembly.CodeBase + " | " + Environment.CurrentDirectory);
			try { o.WriteLine(Pinvoke.Win32.FindWindow("x", "y").ToString()); } catch (Exception e) { o.WriteLine(e.ToString()); }
			try { o.WriteLine(Pinvoke.Win32.FindWindow("rctrl_renwnd32\0", "y").ToString()); } catch (Exception e) { o.WriteLine(e.ToString()); }
		}
	}
}
